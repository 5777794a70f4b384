/*
 * Sets the UI Text on the same object from a localization key each time the object is enabled.
 * When bLocalString is false, getString is used only after DataStr reports it is initialized.
 * Replacement values are passed when set, then prefix and postfix are added.
 */
using UnityEngine;
using System;

public class DUILocalize : MonoBehaviour
{
    public String key;
    public bool ToUpper;
    public bool bLocalString = true;
    public String prefix = "";
    public String postfix = "";

    void OnLocalize(bool force = false)
    {
        // An empty key leaves the existing text unchanged.
        if (String.IsNullOrEmpty(key))
        {
            return;
        }

        String textValue;
        if (bLocalString)
        {
            if (replacement != null)
            {
                textValue = DataStr.getLocalString(key, replacement);
            }
            else
            {
                textValue = DataStr.getLocalString(key);
            }
        }
        else 
        {
            if (DataStr.IsInitialized())
            {
                if (replacement != null)
                {
                    textValue = DataStr.getString(key, replacement);
                }
                else
                {
                    textValue = DataStr.getString(key);
                }
            }
            else
            {
                // Nothing is written before DataStr is ready.
                return;
            }
        }
        textValue = prefix + textValue + postfix;

		var lab = GetComponent<UnityEngine.UI.Text>();
        if (lab!=null)
        {

			if (ToUpper) {
                lab.text = textValue.ToUpper();
            } else {
                lab.text = textValue;
            }
        }

    }

    private String[] replacement;
    public void SetReplacement(String[] value)
    {
        // Applies at the next OnEnable; the current text is not refreshed.
        replacement = value;
    }
    void OnEnable()
    {
        OnLocalize(true);
    }
}
