/*
 * xUnit tests that drive the program through its test host and check what it shows and sends: the
 * start-up redirect, the user history page, skins and display switches, the status bar and
 * weather, ads and reports. Each test first calls TestProgram.Boot, then builds inactive prefabs
 * with the children and components the views look up, registers them in Resources, and acts by
 * sending notifications, raising device callbacks or pausing and resuming the engine.
 * TestProgram.StepUntil advances frames until a condition holds, and Heard records notifications
 * so the tests can count them and read their data. The static device state and registrations that
 * tests change are restored in Dispose, so no test sees another's values.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using Android.Device;
using DorvaRo;
using Horizon;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using Xunit;

// Start-up redirect, user history, settings and skins, status bar and weather, ads and reports.
public class PagesTests : IDisposable
{
    // hears the named notifications, after the program's own actions
    class Heard : IBaseEventAction
    {
        /// <summary>
        /// Every notification received, in arrival order; Count and Last filter this list by name.
        /// </summary>
        public readonly List<NotificationData> all = new List<NotificationData>();
        /// <summary>
        /// Uses App.Notifier, so each test creates a Heard after Boot and before the action whose
        /// notifications it should catch.
        /// </summary>
        public Heard(params string[] names) { foreach (string n in names) App.Notifier.RegisterObserver(n, this); }
        public void HandleNotification(NotificationData n) { all.Add(n); }
        /// <summary>
        /// Returns null; the names are registered directly in the constructor instead.
        /// </summary>
        public List<string> ListNotificationString() { return null; }
        public int Count(string name) { return all.FindAll(n => n.Name == name).Count; }
        /// <summary>
        /// Data of the most recent notification with that name; callers only read it after Count or
        /// StepUntil shows that one arrived.
        /// </summary>
        public object[] Last(string name) { return all.FindLast(n => n.Name == name).Data; }
    }

    /// <summary>
    /// xUnit builds a new instance for each test and disposes it afterwards, so these resets run
    /// after every test.
    /// </summary>
    public void Dispose()
    {
        // An empty JSON array, so no page hierarchy is waiting to be redirected to.
        UnityPublicBusiness.Hierarchy = "[]";
        UnityPublicBusiness.OrientationMode = true;
        UnityPublicBusiness.Network = 4;
        UnityPublicBusiness.JoystickConnected = true;
        EventSystem.ClearRaycastTargets();
        UnityDownloadBusiness.GameDownloadState = 0;
        UnityPublicBusiness.SurSwitch = UnityPublicBusiness.BgSwitch = UnityPublicBusiness.MaskSwitch = UnityPublicBusiness.AntiSwitch = false;
        // History written through HistoryService in one test must not show up in the next test's
        // pages.
        UnityHistoryBusiness.Records.Clear();
        AndroidCallback.Instance.HistoryCallback = null;   // a view destroyed by the engine reset never closed
        // Drops every prefab registered through Register and the texture registered by the skin
        // test.
        Resources.Clear();
        // These two keys are the ones SkinAsset adds for the skin test; other asset entries are
        // left untouched.
        Horizon.Resource.AssetRef.AssetList.Remove("familyCinema.prefab");
        Horizon.Resource.AssetRef.AssetList.Remove("bigScreen.prefab");
    }

    // ---- views as the engine loads them: a prefab with the view and the children it looks up ----

    static GameObject Node(string name, Transform parent, params Type[] components)
    {
        // The RectTransform makes the node a UI element; SetParent with false keeps its local
        // values rather than its world position.
        GameObject go = new GameObject(name, typeof(RectTransform));
        go.transform.SetParent(parent, false);
        // Components are added in the order given, so a component that needs another one on the
        // same object comes after it.
        foreach (Type t in components) go.AddComponent(t);
        return go;
    }

    // built inactive so that no message runs before the program instantiates it
    static GameObject Prefab(string name)
    {
        GameObject go = new GameObject(name, typeof(RectTransform));
        go.SetActive(false);
        return go;
    }

    static void Register(GameObject prefab)
    {
        // The key is "UI/" followed by the GameObject's own name, so each prefab is named exactly
        // after the view the tests expect to open.
        Resources.Register("UI/" + prefab.name, prefab);
    }

    // what the inspector sets on a private serialized field
    static void Serialized(object target, string field, object value)
    {
        // Reflection on the runtime type finds public and non-public instance fields declared
        // there; a wrong field name makes GetField return null and SetValue throw.
        target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).SetValue(target, value);
    }

    // a component of a scene object, added when the host's scene lacks it
    static T Scene<T>(string name) where T : Component
    {
        // The host's scene must already hold an object with this name: Find returns null otherwise
        // and the next line throws.
        GameObject go = GameObject.Find(name);
        T c = go.GetComponent<T>();
        // Uses an explicit != test rather than ??, so Unity's overloaded null comparison for
        // components is respected.
        return c != null ? c : go.AddComponent<T>();
    }

    /// <summary>
    /// Builds the user information page: a container naming its two section views, a left view with
    /// a label and an icon, and a center view with one history slot per item. statusBar sets
    /// whether the container also shows the top status bar and the weather view.
    /// </summary>
    static void UserInformationPrefabs(bool statusBar)
    {
        GameObject view = Prefab("UserInformationView");
        view.AddComponent<UserInformationView>();
        // These names must match the prefabs registered below, or the container would have no
        // sections to load.
        view.AddComponent<BindSectionViewContainer>().bindSectionViews = new[] { "UserInformationLeftView", "UserInformationCenterView" };
        BindPersistViewContainer persist = view.AddComponent<BindPersistViewContainer>();
        persist.containTopStatusView = persist.containWeatherView = statusBar;
        // The top and bottom persistent views stay off, so only the two views chosen by statusBar
        // can appear.
        persist.containTopView = persist.containBottomView = false;
        Register(view);

        GameObject left = Prefab("UserInformationLeftView");
        Node("Text", left.transform, typeof(Text));
        Node("icon", left.transform, typeof(RawImage));
        left.AddComponent<UserInformationLeftView>();
        Register(left);

        GameObject center = Prefab("UserInformationCenterView");
        UserInformationCenterView history = center.AddComponent<UserInformationCenterView>();
        history.bgObject = Node("bg", center.transform);
        // Reads maxItemCount from the component itself, so the number of slots follows however
        // many the view pages by.
        for (int i = 0; i < history.maxItemCount; i++)
        {
            // Each slot is a selectable panel whose first item is a button child, with a Text
            // child that SlotTitle reads back.
            GameObject slot = Node("item" + i, center.transform, typeof(CurvedUI.CurvedUIVertexEffect));
            BFSelectablePanel panel = slot.AddComponent<BFSelectablePanel>();
            panel.items.Add(Node("btn", slot.transform).AddComponent<BFButton>());
            Node("Text", slot.transform, typeof(Text));
            // Panels are added in slot order, so items[i] is the i-th entry on the page.
            history.items.Add(panel);
        }
        Register(center);
    }

    /// <summary>
    /// Internal so that other test classes can register the same popup.
    /// </summary>
    internal static void ConfirmationPrefab()
    {
        GameObject popup = Prefab("ConfirmationView");
        Node("OKBtn", popup.transform, typeof(BFButton));
        Node("CancelBtn", popup.transform, typeof(BFButton));
        Node("ContentText", popup.transform, typeof(Text));
        popup.AddComponent<ConfirmationUI>();
        Register(popup);
    }

    static string SlotTitle(UserInformationCenterView view, int i)
    {
        // Null for a hidden slot, which tells an empty slot apart from an entry with an empty
        // title.
        return view.items[i].gameObject.activeSelf ? view.items[i].GetComponentInChildren<Text>().text : null;
    }

    static void Resume()
    {
        // Pausing and unpausing the host stands for leaving the app and coming back; the resume
        // reads the UnityPublicBusiness values set just before.
        EngineHost.Pause(true);
        EngineHost.Pause(false);
    }

    // the portrait app hands its page hierarchy over and brings this app back
    static void Redirect(string hierarchy)
    {
        // Callers write the JSON with single quotes to avoid escaping; for example {'subType':'2'}
        // becomes {"subType":"2"}.
        UnityPublicBusiness.Hierarchy = hierarchy.Replace('\'', '"');
        UnityPublicBusiness.OrientationMode = true;
        Resume();
    }

    // ---- start-up redirect (job 16) ----

    [Fact]
    public void StartUpRedirectStacksTheHierarchyAndOpensItsLastEntry()
    {
        TestProgram.Boot();
        UserInformationPrefabs(false);
        // Counter taken before the redirect; the test later waits until it has grown, which shows
        // the checks ran after the redirect.
        int checks = UnityFirewareBusiness.UpdateChecks;

        // a channel page with the history page opened from it
        Redirect("[{'type':'9','subType':'1','currentNavId':'2','landscapeUrlBean':{'contents':'1/page_index/2.js','nav':'1/nav_block/2.js'}},"
            + "{'type':'-1','subType':'2'}]");
        // The second entry, type -1 with subType 2, is the one opened on top of the stack.
        Assert.True(TestProgram.StepUntil(() => App.UIMgr.GetTopStackView() != null && App.UIMgr.GetTopStackView().viewName == "UserInformationView"));

        ViewInfo top = App.UIMgr.GetTopStackView();
        // The last entry's type and subType reach the opened view as the ClientContent and History
        // values.
        Assert.Equal((int)GlobalContentype.ClientContent, top._horizonalData.type);
        Assert.Equal((int)GlobalContentSubtype.History, top._horizonalData.subType);
        Assert.Equal(UIManager.ViewStackPosition.Inside, App.UIMgr.IsJustLeftStartView());   // the channel page waits beneath
        // then the controller, network and firmware checks
        Assert.True(TestProgram.StepUntil(() => UnityFirewareBusiness.UpdateChecks > checks, 60));
    }

    [Fact]
    public void RedirectOfAnEntryWithoutTypeFallsBackToHome()
    {
        TestProgram.Boot();
        int checks = UnityFirewareBusiness.UpdateChecks;
        // Listens for the home page notification that an entry without a type leads to.
        Heard heard = new Heard("OpenHomeHeadView");
        Redirect("[{'subType':'2'}]");

        // Exactly one: the bad entry opens home a single time and is not retried.
        Assert.True(TestProgram.StepUntil(() => heard.Count("OpenHomeHeadView") == 1));
        Assert.True(TestProgram.StepUntil(() => UnityFirewareBusiness.UpdateChecks > checks, 60));
    }

    static void RecommendPrefabs()
    {
        // View names are used exactly as the program spells them.
        GameObject page = Prefab("RecommandView");
        page.AddComponent<RecommandView>();
        page.AddComponent<BindSectionViewContainer>().bindSectionViews = new[] { "RecommandLeftView" };
        Register(page);

        GameObject left = Prefab("RecommandLeftView");
        // The one nav item the left view fills: a button holding an image, an icon with its image
        // config and a label.
        GameObject item = Node("item0", left.transform, typeof(BFButton));
        Node("RawImage", item.transform, typeof(BFRawImage));
        Node("icon", item.transform, typeof(Image), typeof(BFImageConfig));
        Node("Text", item.transform, typeof(Text));
        left.AddComponent<Image>();
        left.AddComponent<Mask>();
        left.AddComponent<CurvedUI.CurvedUIVertexEffect>();
        SideViewAnimation side = left.AddComponent<SideViewAnimation>();
        // The side animation gets its flap, background and raycast image from children built here.
        side.flap = Node("flap", left.transform, typeof(BFImage)).GetComponent<RectTransform>();
        side.bg = Node("bg", left.transform, typeof(BFImage)).GetComponent<BFImage>();
        side.backgroundRaycast = Node("raycast", left.transform, typeof(BFImage), typeof(BFSelectablePanel)).GetComponent<BFImage>();
        left.AddComponent<RecommandLeftView>();
        Register(left);
    }

    [Fact]
    public void RedirectToTheRecommendChannelFillsItsLeftNavFromTheServer()
    {
        // Boots with the named data set; the test expects its nav file for channel 7 to yield a
        // first item labelled History.
        TestProgram.Boot(TestProgram.Data("pages-settings-user-startup-redirect"));
        RecommendPrefabs();
        UserInformationPrefabs(false);
        Redirect("[{'type':'9','subType':'7','currentNavId':'7','landscapeUrlBean':{'contents':'1/page_index/7.js','nav':'1/nav_block/7.js'}}]");

        // Looks the label up again on each call, because the view does not exist until the
        // redirect has been handled; the && keeps it from being called before then.
        Func<Text> label = () => GameObject.Find("RecommandLeftView").transform.Find("item0/Text").GetComponent<Text>();
        Assert.True(TestProgram.StepUntil(() => GameObject.Find("RecommandLeftView") != null && label().text == "History"));
        Transform item = label().transform.parent;
        item.GetComponent<BFButton>().onClick();   // a client entry of the history subtype
        // Checked without stepping, so the click opens the history page in the same call.
        Assert.Equal("UserInformationView", App.UIMgr.GetTopStackView().viewName);
    }

    static void GameDetailPrefab()
    {
        GameObject page = Prefab("GameDetailView");
        // Detail text fields and images of the page, each found by its child name.
        foreach (string label in new[] { "TitleText", "DetailText", "EvaluationCountText", "DownloadCountText", "SizeText", "TypeText" })
            Node(label, page.transform, typeof(Text));
        foreach (string image in new[] { "SmallIcon", "BigDetailIcon" })
            Node(image, page.transform, typeof(RawImage));
        Node("TextureList", page.transform);
        Node("MoveInfoBtn", page.transform, typeof(BFButton));
        Node("DownloadInfoText", page.transform);
        // The download controller with its normal, open and install buttons and the fill and
        // disabled images that BFDownloadButton is given.
        GameObject download = Node("DownloadController", page.transform);
        GameObject normal = Node("normalBtn", download.transform, typeof(Image), typeof(BFButton));
        Node("Text", normal.transform, typeof(Text));
        Node("BtnIcon", normal.transform);
        GameObject open = Node("openBtn", download.transform, typeof(BFButton));
        foreach (string child in new[] { "BtnIcon", "IconInstall", "TipText", "InstallText" })
            Node(child, open.transform);
        Node("InstallBtn", download.transform, typeof(BFButton));
        BFDownloadButton button = download.AddComponent<BFDownloadButton>();
        button.normalBtn = normal.GetComponent<BFButton>();
        button.openBtn = open.GetComponent<BFButton>();
        button.fillImage = Node("fill", download.transform, typeof(BFImage)).GetComponent<BFImage>();
        button.disableImage = Node("disable", download.transform, typeof(BFImage)).GetComponent<BFImage>();
        page.AddComponent<GameDetailView>();
        Register(page);
    }

    [Fact]
    public void RedirectToAGameDetailOffersTheInstallOfItsDownload()
    {
        TestProgram.Boot(TestProgram.Data("pages-settings-user-startup-redirect"));
        GameDetailPrefab();
        // The device reports the game as ready to install; it is set before the redirect, which is
        // when the detail view opens.
        UnityDownloadBusiness.GameDownloadState = (int)GameDownloadStateType.Install;
        // A type 7 entry carries only a contents url, here the detail file of one game.
        Redirect("[{'type':'7','landscapeUrlBean':{'contents':'detail/app1.json'}}]");
        Func<Text> title = () => GameObject.Find("GameDetailView").transform.Find("TitleText").GetComponent<Text>();
        // The title comes from the served detail file, so it shows once the file has loaded.
        Assert.True(TestProgram.StepUntil(() => GameObject.Find("GameDetailView") != null && title().text == "Game"));

        // the download of the game finished (BFDownloadButton.OnFinish)
        App.Notifier.SendNotification("RefreshDownloadBtn", new object[] { 7, 1 });
        // Clicking install pushes a stack view whose data holds the game's id, type and title.
        GameObject.Find("GameDetailView/DownloadController/InstallBtn").GetComponent<BFButton>().onClick();
        JumpAdditionalData install = App.UIMgr.GetTopStackView()._horizonalData.jaData;   // handed to the landscape app
        Assert.Equal("1", install.resId);
        Assert.Equal(7, install.resType);
        Assert.Equal("Game", install.resTitle);
    }

    // ---- user information and history (job 20) ----

    [Fact]
    public void UserHistoryIsReadFromTheDeviceByPage()
    {
        TestProgram.Boot();
        UserInformationPrefabs(false);
        // Eleven records, numbered 1 to 11 and written in order, so Title 11 is the newest.
        for (int i = 1; i <= 11; i++)
            Services.HistoryService.WriteOnlineHistroy(new HistoryData(1) { videoId = "v" + i, videoTitle = "Title " + i });
        // Created before the page opens, so the first page's InitPageViewInfo is caught.
        Heard heard = new Heard("InitPageViewInfo");

        App.Notifier.SendNotification("OpenUserInformationView");
        Assert.True(TestProgram.StepUntil(() => heard.Count("InitPageViewInfo") == 1));
        UserInformationCenterView view = GameObject.Find("UserInformationCenterView").GetComponent<UserInformationCenterView>();
        PageViewInfo pages = (PageViewInfo)heard.Last("InitPageViewInfo")[0];
        // Eleven records at nine per page give two pages: page one holds Title 11 down to Title 3
        // in slots 0 to 8, and page two holds Title 2 and Title 1, with slot 2 onward hidden.
        Assert.Equal(2, pages.allPageCount);
        // The pager sends this notification with the page number and the full data when a page is
        // clicked.
        Assert.Equal("UserPage", pages.clickPageNotify);
        Assert.Equal("Title 11", SlotTitle(view, 0));   // newest first
        Assert.Equal("Title 3", SlotTitle(view, 8));

        // the pager's click on page 2
        App.Notifier.SendNotification(pages.clickPageNotify, 2, pages.totalData);
        // Opening page two sends a second InitPageViewInfo whose currentPage is 2.
        Assert.True(TestProgram.StepUntil(() => heard.Count("InitPageViewInfo") == 2));
        Assert.Equal(2, ((PageViewInfo)heard.Last("InitPageViewInfo")[0]).currentPage);
        Assert.Equal("Title 2", SlotTitle(view, 0));
        Assert.Equal("Title 1", SlotTitle(view, 1));
        Assert.Null(SlotTitle(view, 2));
        Assert.False(view.bgObject.activeSelf);
        Assert.False(GameObject.Find("UserInformationLeftView").transform.Find("icon").gameObject.activeSelf);   // nobody signed in
    }

    [Fact]
    public void GazeClickOnAHistoryEntryOpensItsPlayerWithThatRecord()
    {
        TestProgram.Boot(TestProgram.Data("pages-settings-user-startup-redirect"));
        UserInformationPrefabs(false);
        // Shared helper from UiWidgetsTests that sets up the gaze pointer before the page opens.
        UiWidgetsTests.Gaze(false);
        for (int i = 1; i <= 2; i++)
            Services.HistoryService.WriteOnlineHistroy(new HistoryData(1) { videoId = "v" + i, videoTitle = "Title " + i, resType = 1, detailUrl = "detail/movie" + i + ".json" });
        Heard heard = new Heard("OpenVideoPlayView");

        App.Notifier.SendNotification("OpenUserInformationView");
        UserInformationCenterView view = GameObject.Find("UserInformationCenterView").GetComponent<UserInformationCenterView>();
        // Waits until both records are laid out: Title 1 in slot 1 and slot 2 empty.
        Assert.True(TestProgram.StepUntil(() => SlotTitle(view, 1) == "Title 1" && SlotTitle(view, 2) == null));
        // Registering the button as the raycast target puts the gaze on it; nothing calls onClick,
        // so the play notification must come from the gaze alone.
        EventSystem.RegisterRaycastTarget(view.items[1].items[0].gameObject);   // the second entry, the older record
        Assert.True(TestProgram.StepUntil(() => heard.Count("OpenVideoPlayView") == 1));
        // The first item of the notification's data is a movie page object built from the record's
        // title and detail url.
        DetailMoviePageVO vo = (DetailMoviePageVO)heard.Last("OpenVideoPlayView")[0];
        Assert.Equal("Title 1", vo.data.title);
        Assert.Equal("detail/movie1.json", vo.dataEx.detailUrl);
    }

    [Fact]
    public void UserHistoryOfflineShowsTheNetErrorAndHidesThePager()
    {
        TestProgram.Boot();
        UserInformationPrefabs(false);
        // The popup that the network error is expected to open.
        ConfirmationPrefab();
        Heard heard = new Heard("HidePageView", "InitPageViewInfo");
        // Set after Boot and before the page opens, so the page finds no network.
        UnityPublicBusiness.Network = 0;

        App.Notifier.SendNotification("OpenUserInformationView");
        // The condition never holds, so this simply runs ten frames; its result is ignored.
        TestProgram.StepUntil(() => false, 10);
        Assert.Equal(1, heard.Count("HidePageView"));
        // No page data is built, so the pager is hidden instead of filled.
        Assert.Equal(0, heard.Count("InitPageViewInfo"));
        Assert.Equal("ConfirmationView", App.UIMgr.GetActivePopup().name);
    }

    // ---- settings and skins (job 12) ----

    static Texture SkinAsset(string name)
    {
        // An inactive prefab holding a 2x2 texture, registered in the asset list as the name plus
        // ".prefab"; the texture is returned so the test can compare it by reference.
        GameObject go = Prefab(name);
        Texture texture = go.AddComponent<BFTexture>().texture = new Texture2D(2, 2);
        Horizon.Resource.AssetRef.AssetList[name + ".prefab"] = new Horizon.Resource.AssetRef(name + ".prefab", go);
        return texture;
    }

    [Fact]
    public void SkinChangeIsSavedAndRestoredAfterAPreview()
    {
        TestProgram.Boot();
        MeshRenderer sphere = Scene<MeshRenderer>("SkinBackground");
        // Hands the skin manager the sphere's renderer through its private field, as the inspector
        // would.
        Serialized(App.SkinMgr, "meshRenderer", sphere);
        Texture family = SkinAsset("familyCinema"), bigScreen = SkinAsset("bigScreen");
        GameObject prefab = Prefab("SkinPeelerView");
        // Five skin items; an item's child index is taken as its skin number, so item 2 puts on
        // familyCinema and skin 4 is bigScreen.
        for (int i = 0; i < 5; i++)
        {
            GameObject item = Node("skin" + i, prefab.transform);
            Node("Btn", item.transform, typeof(BFButton));
            Node("typeImage", item.transform).SetActive(false);
        }
        prefab.AddComponent<SkinPeelerView>();
        Register(prefab);

        App.Notifier.SendNotification("OpenSkinPeelerView");
        // One frame after opening, before the view is looked up in the scene.
        EngineHost.Step();
        Transform peeler = GameObject.Find("SkinPeelerView").transform;
        // Choosing item 2 changes the sphere's texture, saves 2 under the "skin" key and marks
        // only that item with its typeImage.
        peeler.GetChild(2).GetComponentInChildren<BFButton>().onClick();
        Assert.True(TestProgram.StepUntil(() => sphere.material.mainTexture == family));
        Assert.Equal(2, PlayerPrefs.GetInt("skin"));
        Assert.True(peeler.GetChild(2).Find("typeImage").gameObject.activeSelf);
        Assert.False(peeler.GetChild(0).Find("typeImage").gameObject.activeSelf);

        // the player previews its theatre without saving it, and puts the saved skin back on leaving
        App.Notifier.SendNotification("SkinPeeler", (object)4);
        // The preview changes the texture while the saved value stays 2.
        Assert.True(TestProgram.StepUntil(() => sphere.material.mainTexture == bigScreen));
        Assert.Equal(2, PlayerPrefs.GetInt("skin"));
        // Sending the saved index puts the saved skin back.
        App.Notifier.SendNotification("SkinPeeler", (object)PlayerData.CurrentSkinIndex);
        Assert.True(TestProgram.StepUntil(() => sphere.material.mainTexture == family));

        // SkinChange, the variant that loads from Resources: the skin it puts on stays shown
        Texture2D zuixin = new Texture2D(2, 2);
        // Registered under the path that ChangeSkin is expected to load for skin 1.
        Resources.Register("Temp/zuixin_00", zuixin);
        SkinChange change = new GameObject("SkinChange").AddComponent<SkinChange>();
        Serialized(change, "meshRenderer", sphere);
        // One frame lets the new component start before ChangeSkin is called.
        EngineHost.Step();
        change.ChangeSkin(1, 0f, false);
        EngineHost.Step();
        // Same compares by reference, so the sphere must show exactly the registered texture.
        Assert.Same(zuixin, sphere.material.mainTexture);
        Assert.True(sphere.material.mainTexture != null);
    }

    [Fact]
    public void DisplaySwitchesOfTheDeviceAreAppliedAtStartAndOnResume()
    {
        TestProgram.Boot();
        // Looked up or added only after Boot, since the scene objects come from the host.
        CurvedUI.CurvedUISettings curved = Scene<CurvedUI.CurvedUISettings>("MainCanvas");
        MeshRenderer sphere = Scene<MeshRenderer>("SkinBackground");
        // Values set before the controller exists, so the checks below show what it applies when
        // created.
        UnityPublicBusiness.SurSwitch = false;
        UnityPublicBusiness.BgSwitch = false;
        UnityPublicBusiness.MaskSwitch = true;
        UnityPublicBusiness.AntiSwitch = true;
        // Asserted right after AddComponent, so the switches are applied while the component is
        // added, with no frame stepped.
        new GameObject("Setting").AddComponent<SettingController>();
        Assert.False(curved.enabled);
        // With the curve off, the canvas must still keep a raycaster so that pointing at the UI
        // keeps working.
        Assert.NotNull(curved.GetComponent<CurvedUI.CurvedUIRaycaster>());   // flat canvas keeps a raycaster
        Assert.False(sphere.enabled);
        Assert.True(SettingController.isMaskOpen);
        // AntiSwitch on is expected to give antiAliasing 2; off, as below, gives 0.
        Assert.Equal(2, QualitySettings.antiAliasing);

        // changed in the portrait app, which hands back to this one
        UnityPublicBusiness.SurSwitch = true;
        UnityPublicBusiness.BgSwitch = true;
        UnityPublicBusiness.AntiSwitch = false;
        UnityPublicBusiness.OrientationMode = true;
        // The resume applies the new values at once; no frame is stepped before the checks.
        Resume();
        Assert.True(curved.enabled);
        Assert.True(sphere.enabled);
        Assert.Equal(0, QualitySettings.antiAliasing);
    }

    // ---- status bar and weather (job 21) ----

    static void StatusBarPrefabs()
    {
        GameObject bar = Prefab("TopStatusView");
        Node("Portrait", bar.transform, typeof(RawImage));
        Node("NickNameText", Node("User", bar.transform).transform, typeof(Text));
        // One image per network state, and image i belongs to state i, so "net" plus the state's
        // number names its image.
        TopStatusView.NetworkImage[] images = new TopStatusView.NetworkImage[8];
        for (int i = 0; i < images.Length; i++)
            images[i] = new TopStatusView.NetworkImage { _networkState = (TopStatusView.NetworkState)i, _networkImage = Node("net" + i, bar.transform, typeof(BFImage)).GetComponent<BFImage>() };
        TopStatusView view = bar.AddComponent<TopStatusView>();
        // A BFText, read back later through GetComponent<Text>.
        Serialized(view, "_timeText", Node("Time", bar.transform, typeof(BFText)).GetComponent<BFText>());
        Slider battery = Node("Battery", bar.transform, typeof(Slider)).GetComponent<Slider>();
        // With maxValue 100 a reported level maps directly to the slider value, so 35 shows as 35.
        battery.maxValue = 100;
        Serialized(view, "_batterySlider", battery);
        Serialized(view, "_networkStateImages", images);
        // Two modes, each showing its own child: Head and Joystick.
        Serialized(view, "_Modes", new[] {
            new TopStatusView.Mode { _type = TopStatusView.ModeType.Head, _go = Node("Head", bar.transform) },
            new TopStatusView.Mode { _type = TopStatusView.ModeType.Joystick, _go = Node("Joystick", bar.transform) } });
        Register(bar);

        GameObject weather = Prefab("WeatherView");
        Node("Image", weather.transform);
        weather.AddComponent<WeatherView>();
        Register(weather);
    }

    [Fact]
    public void StatusBarShowsTheDeviceStateAndFollowsItsCallbacks()
    {
        TestProgram.Boot();
        // True, so the container shows the status bar and the weather view with the page.
        UserInformationPrefabs(true);
        StatusBarPrefabs();
        // Skin 1 is expected to hide the weather image.
        PlayerPrefs.SetInt("skin", 1);

        App.Notifier.SendNotification("OpenUserInformationView");   // a page that shows the status bar
        EngineHost.Step();   // the clock's first tick
        Transform bar = GameObject.Find("TopStatusView").transform;
        Func<string, bool> shown = name => bar.Find(name).gameObject.activeSelf;
        // Formatted on the test side the same way, hours and minutes in 24-hour time.
        Assert.Equal(DateTime.Now.ToString("HH:mm"), bar.Find("Time").GetComponent<Text>().text);
        Assert.Equal(100f, bar.Find("Battery").GetComponent<Slider>().value);
        Assert.True(shown("net" + (int)TopStatusView.NetworkState.WifiBetter));
        Assert.True(shown("Joystick") && !shown("Head"));
        // The not-signed-in label, since no user is signed in after Boot.
        Assert.Equal("未登录", bar.Find("User/NickNameText").GetComponent<Text>().text);
        Assert.False(shown("Portrait"));
        Assert.False(GameObject.Find("WeatherView").transform.Find("Image").gameObject.activeSelf);   // skin 1 has no weather image

        // Device callbacks as the device would send them: battery level, network type and joystick
        // state.
        UnityPublicBusiness.Raise("sendBatteryLevel", 35);
        UnityPublicBusiness.Raise("sendNetwork", 3);
        UnityPublicBusiness.Raise("sendJoystickStatus", false);
        // One frame is enough for all three callbacks to reach the bar.
        EngineHost.Step();
        Assert.Equal(35f, bar.Find("Battery").GetComponent<Slider>().value);
        // Network type 3 is expected to show the 4G image and hide the Wi-Fi one.
        Assert.True(shown("net" + (int)TopStatusView.NetworkState.ForthG));
        Assert.False(shown("net" + (int)TopStatusView.NetworkState.WifiBetter));
        // With the joystick disconnected the bar shows Head mode instead.
        Assert.True(shown("Head") && !shown("Joystick"));
    }

    [Fact]
    public void OpenWeatherViewOpensTheWeatherViewFromItsPrefab()
    {
        TestProgram.Boot();
        StatusBarPrefabs();
        // Unlike skin 1, skin 2 is expected to show the weather image.
        PlayerPrefs.SetInt("skin", 2);

        // Sent with no page open; the view is checked without stepping, so it is opened in the
        // same call.
        App.Notifier.SendNotification("OpenWeatherView");
        GameObject weather = GameObject.Find("WeatherView");
        Assert.NotNull(weather.GetComponent<WeatherView>());
        Assert.True(weather.transform.Find("Image").gameObject.activeSelf);   // opened: skin 2 shows the image
    }

    // ---- ads and reports (job 22) ----

    static AdPanel AdPanelSlot(int i)
    {
        // A masked panel with one banner image child; it starts inactive, so showing it is the ad
        // manager's doing.
        GameObject panel = new GameObject("AdPanel" + i, typeof(RectTransform), typeof(Mask));
        panel.AddComponent<UIBannar>().rawImage = Node("Bannar0", panel.transform, typeof(BFRawImage)).GetComponent<BFRawImage>();
        panel.SetActive(false);
        // AdPanel is added last, after its banner and image exist.
        return panel.AddComponent<AdPanel>();
    }

    [Fact]
    public void VideoPlayerAdFillsTheScenesPanelsFromTheServedReply()
    {
        TestProgram.Boot();
        AdManager ads = new GameObject("AdManager").AddComponent<AdManager>();
        // Three slots, so the tests can check that a scene fills only the panels it uses.
        ads.m_panelStorage = new[] { AdPanelSlot(0), AdPanelSlot(1), AdPanelSlot(2) };
        Func<int, UIBannar> banner = i => ads.m_panelStorage[i].GetComponent<UIBannar>();
        // Private field holding the served reply; the test reads it to know the second reply has
        // arrived.
        FieldInfo reply = typeof(AdManager).GetField("m_adPos", BindingFlags.Instance | BindingFlags.NonPublic);

        ads.StartVideoPlayerAd(1);   // the rect scene: panels 0 and 1, one ad position each
        Assert.True(TestProgram.StepUntil(() => ads.m_panelStorage[1].gameObject.activeSelf));
        Assert.True(ads.m_panelStorage[0].gameObject.activeSelf);
        Assert.False(ads.m_panelStorage[2].gameObject.activeSelf);
        // Each banner's interval is taken from its ad position: 3 and 4 seconds here.
        Assert.Equal(3f, banner(0).interval);
        Assert.Equal(4f, banner(1).interval);
        // Panel 0 gets a second banner, Bannar1, for its position's second ad.
        Assert.NotNull(ads.m_panelStorage[0].transform.Find("Bannar1"));
        // Once the banner slides on, the interval becomes 5, that of the second ad.
        Assert.True(TestProgram.StepUntil(() => banner(0).interval == 5f, 60));   // slid to the position's second ad

        ads.StartVideoPlayerAd(7);   // an unknown scene: the shown panels are hidden and none is filled
        // Waits until the reply is stored before checking, so the hidden panels are not mistaken
        // for a reply still pending.
        Assert.True(TestProgram.StepUntil(() => reply.GetValue(ads) != null));
        Assert.DoesNotContain(ads.m_panelStorage, p => p.gameObject.activeSelf);
    }

    [Fact]
    public void ReportsSendTheirEventToTheDevice()
    {
        TestProgram.Boot();
        // Each report is sent to the device as a JSON string appended to AppEvents, in call order.
        ReportHelper.ReportMessage<WhiteListOKReport>();
        ReportHelper.ReportMessage<WhiteListUnlockedClickReport>();
        // Reads the last two entries counted from the end, so events sent during Boot do not shift
        // the indexes.
        int n = MojingSDK.AppEvents.Count;
        Assert.Equal("{\"etype\":\"click\",\"clicktype\":\"IDOK\",\"pagetype\":\"popup\",\"tpos\":\"0\"}", MojingSDK.AppEvents[n - 2]);
        Assert.Equal("{\"etype\":\"click\",\"clicktype\":\"unlocked\",\"pagetype\":\"vdp_claritychg\",\"tpos\":\"0\"}", MojingSDK.AppEvents[n - 1]);
    }
}
