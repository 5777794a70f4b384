/*
 * Builds a keypad prefab and a note view out of named children, opens the note pad by notification
 * and drives the keypad by clicking its BFButtons, then checks the composition field, the
 * candidate bar and the note text. Prefab, Child, Click, Shown and Boot come from
 * UiFrameworkTests. Press looks keys up by name in the letter grid first and then in the digit
 * grid, and Candidates reads the texts of the active children of RecommandRoot in order.
 */
using System.Collections.Generic;
using DorvaRo;
using Horizon;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static UiFrameworkTests;

// The VR keypad with the pinyin engine (the native stand-in) and the note pad that uses it (job 28).
public class KeypadTests
{
    /// <summary>
    /// While the keypad is open the note text ends with this marker, so the tests append it to the
    /// text they expect.
    /// </summary>
    const string Cursor = BFKeypad3D.commonColor;

    /// <summary>
    /// Each key gets a BFButton to click and a Text child, which Candidates and Choose read.
    /// </summary>
    static GameObject Key(Transform parent, string name)
    {
        GameObject key = Child(parent, name);
        key.AddComponent<BFButton>();
        Child(key.transform, "Text");
        return key;
    }

    // the keypad prefab: key templates, the letter grid (rows of 10, 9, 9 and 3 keys), the digit
    // grid, the candidate bar and the field holding the composition
    static void KeypadPrefab()
    {
        GameObject view = Prefab<CommonKeypadView>("KeypadView", "CommonKeyPadPanel");
        Transform pad = view.transform.Find("CommonKeyPadPanel");
        foreach (string name in new[] { "RecommandRoot", "RecommandMore", "RecommandMoreList", "SymbolMore", "SymbolMoreRoot", "InputTextBg", "MoreCharBtn", "PageDownCharBtn", "PageUpCharBtn", "CloseMoreSymbolBtn", "CloseMoreCharBtn" })
            Child(pad, name);
        Child(pad, "InputPlaceholder").AddComponent<Text>();
        Child(pad.Find("MoreCharBtn"), "FillImage").AddComponent<Image>();
        GameObject candidate = Key(pad, "RecommandTextBtn");
        Child(candidate.transform, "ImageBg");
        Child(candidate.transform, "FillImage").AddComponent<Image>();
        InputField3D self = Child(pad, "SelfInputField").AddComponent<InputField3D>();
        self.textComponent = Child(self.transform, "SelfText").GetComponent<Text>();
        Transform grid = Child(pad, "CommonKeyGrid").transform;
        int line = 1;
        foreach (int count in new[] { 10, 9, 9, 3 })
            Child(grid, "Line" + line++).AddComponent<KeypadLineCount>().LineItemCount = count;
        Transform digits = Child(pad, "SymbolNumKeyGrid").transform;
        // Eleven slots are made for the digit grid.
        for (int i = 0; i < 11; i++)
            Key(digits, "Key" + i);

        BFKeypad3D keypad = pad.gameObject.AddComponent<BFKeypad3D>();
        Transform templates = Child(pad, "Templates").transform;
        keypad.m_NormalKey = Key(templates, "Normal").GetComponent<BFButton>();
        keypad.m_SpecialKey = Key(templates, "Special").GetComponent<BFButton>();
        keypad.m_SpaceKey = Key(templates, "Space").GetComponent<BFButton>();
        keypad.m_DeleteKey = Key(templates, "Delete").GetComponent<BFButton>();
        keypad.m_UpKey = Key(templates, "Up").GetComponent<BFButton>();
        Child(keypad.m_UpKey.transform, "UpCharImage").AddComponent<Image>();
        Child(keypad.m_UpKey.transform, "LowCharImage").AddComponent<Image>();
        keypad.m_EnterKey = Key(templates, "Enter").GetComponent<BFButton>();
        Child(keypad.m_EnterKey.transform, "EnterText");
        Child(keypad.m_EnterKey.transform, "Icon");
    }

    // opens the note pad as its notification does; the keypad comes a frame later
    static Text OpenNotePad()
    {
        KeypadPrefab();
        GameObject note = Prefab<NoteView>("NoteView", "EditBtn", "SaveBtn", "CloseBtn", "ContentText");
        Child(note.transform, "InputField").AddComponent<InputField3D>();
        note.transform.Find("ContentText").gameObject.AddComponent<CurvedUI.CurvedUIVertexEffect>();
        // Sent the same way the program opens it, and then StepUntil allows up to 5 steps for the
        // keypad to be shown.
        App.Notifier.SendNotification(NotificationKey.OpenNoteView);
        Assert.True(TestProgram.StepUntil(() => Shown("KeypadView"), 5));
        return GameObject.Find("ContentText").GetComponent<Text>();
    }

    // a key of the letter grid or the digit grid, by the name the keypad gives it
    static void Press(params string[] keys)
    {
        GameObject pad = GameObject.Find("KeypadView");
        foreach (string key in keys)
        {
            // A name found in neither grid leaves k null.
            GameObject k = Util.GetObjectExactMatch(Util.GetObjectExactMatch(pad, "CommonKeyGrid"), key)
                ?? Util.GetObjectExactMatch(Util.GetObjectExactMatch(pad, "SymbolNumKeyGrid"), key);
            k.GetComponent<BFButton>().OnClick();
        }
    }

    static List<string> Candidates()
    {
        List<string> words = new List<string>();
        foreach (Transform c in GameObject.Find("RecommandRoot").transform)
            if (c.gameObject.activeSelf)
                words.Add(c.Find("Text").GetComponent<Text>().text);
        return words;
    }

    static void Choose(string word)
    {
        // Clicks every active candidate whose text matches, so an unknown word does nothing.
        foreach (Transform c in GameObject.Find("RecommandRoot").transform)
            if (c.gameObject.activeSelf && c.Find("Text").GetComponent<Text>().text == word)
                c.GetComponent<BFButton>().OnClick();
    }

    [Fact]
    public void NotePadTakesPinyinFromTheKeypadAndSavesIt()
    {
        Boot();
        Text content = OpenNotePad();
        // An empty note shows only the cursor marker.
        Assert.Equal(Cursor, content.text);

        Press("n", "i");
        Assert.Equal(new[] { "你", "呢", "泥", "你好" }, Candidates());
        // Choosing commits the word in front of the cursor and replaces the candidates.
        Choose("你好");
        Assert.Equal("你好" + Cursor, content.text);
        Assert.Equal(new[] { "的", "了", "是", "们", "好" }, Candidates());   // follow-up words

        // Saving stores the text without the cursor under NotePersistKey and hides the keypad.
        Click(GameObject.Find("NoteView"), "SaveBtn");
        Assert.Equal("你好", PlayerPrefs.GetString(NoteView.NotePersistKey));
        Assert.False(Shown("KeypadView"));
    }

    [Fact]
    public void KeysEditTheCompositionAndTheCommittedText()
    {
        Boot();
        Text content = OpenNotePad();
        InputField3D composition = GameObject.Find("SelfInputField").GetComponent<InputField3D>();

        // Delete first removes the last composed letter, so sh becomes s.
        Press("s", "h", "delete");
        Assert.Equal("s", composition.text);
        Press(" ");   // the first candidate
        Assert.Equal("是" + Cursor, content.text);
        Press("delete");   // nothing composed: the last committed character goes
        Assert.Equal(Cursor, content.text);

        // After the language switch, o and k are offered back as the only candidate, ok.
        Press("language", "o", "k");
        Assert.Equal(new[] { "ok" }, Candidates());
        Press("enter", "1");   // the letters as typed; a digit is committed at once
        Assert.Equal("ok1" + Cursor, content.text);
        Assert.Equal("", composition.text);
        // numbtn swaps the digit grid to symbols, so the full-width comma key is found and
        // committed straight away.
        Press("numbtn", "，");   // symbols in place of the digits
        Assert.Equal("ok1，" + Cursor, content.text);
    }

    [Fact]
    public void NotePadShowsTheSavedNoteAndCloses()
    {
        Boot();
        PlayerPrefs.SetString(NoteView.NotePersistKey, "milk");
        Text content = OpenNotePad();
        GameObject note = GameObject.Find("NoteView");
        Assert.Equal("milk" + Cursor, content.text);

        Click(note, "SaveBtn");
        Assert.Equal("milk", content.text);   // the cursor goes with the keypad
        Click(note, "EditBtn");
        Assert.True(Shown("KeypadView"));
        Assert.Equal("milk" + Cursor, content.text);

        // Closing hides both views and leaves nothing on the UI stack.
        Click(note, "CloseBtn");
        Assert.False(Shown("KeypadView"));
        Assert.False(note.activeSelf);
        Assert.Null(App.UIMgr.GetTopStackView());
    }
}
