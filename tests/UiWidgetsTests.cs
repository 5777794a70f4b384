/*
 * Tests widgets on scene objects assembled directly: gaze dwell and joystick clicks on BFButton
 * through CenterCross, arrow-key focus with BFFocusNavigation, themed images and labels that dim
 * behind the install popup, the banner, localized labels, the download button following device
 * download events, and the VR head's camera, overlay and fade. Each test boots with
 * TestProgram.Boot, builds its objects inactive and activates them once their fields are set, so
 * components start with everything in place. Time advances with EngineHost.Step and Run, device
 * events come through UnityPublicBusiness.Raise, and input through Input or
 * CrossPlatformInputManager. xUnit disposes the class instance after each test, and Dispose puts
 * back the device settings tests change.
 */
using System.Collections.Generic;
using Android.Device;
using DorvaRo;
using Horizon;
using MojingSample.CrossPlatformInput;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

// Widgets (job 15), the download button as a progress observer (job 11) and the VR head and
// gamepad camera (job 27), on scene objects built the way their prefabs would be.
public class UiWidgetsTests : System.IDisposable
{
    /// <summary>
    /// Read when the type is first initialised, before any test changes it, so Dispose can put the
    /// original glasses info back.
    /// </summary>
    static readonly string GlassInfo = MojingSDK.GlassInfoJson;

    // the device settings these tests change go back to the stand-in's defaults
    public void Dispose()
    {
        // DownloadState goes back to 1 after the download test sets 2; the other values undo the
        // joystick, glasses, language and glasses info settings.
        UnityPublicBusiness.JoystickConnected = true;
        UnityPublicBusiness.GlassesModeKey = "";
        UnityPublicBusiness.LanguageFile = "";
        UnityDownloadBusiness.DownloadState = 1;
        MojingSDK.GlassInfoJson = GlassInfo;
        // Clears held axes, buttons and registered raycast targets, so the next test's gaze cannot
        // hit an object from this one and no stick input stays held.
        CrossPlatformInputManager.ResetAll();
        EventSystem.ClearRaycastTargets();
    }

    /// <summary>
    /// Records only each notification's data array, in arrival order; Listen registers it under one
    /// name.
    /// </summary>
    class Watch : IBaseEventAction
    {
        public readonly List<object[]> got = new List<object[]>();
        public void HandleNotification(NotificationData n) { got.Add(n.Data); }
        public List<string> ListNotificationString() { return null; }
    }

    static Watch Listen(string name)
    {
        Watch w = new Watch();
        App.Notifier.RegisterObserver(name, w);
        return w;
    }

    /// <summary>
    /// Adds no RectTransform and sets the world position after parenting; a null parent leaves the
    /// object at the scene root.
    /// </summary>
    static GameObject Child(Transform parent, string name, Vector3 position = default(Vector3))
    {
        GameObject go = new GameObject(name);
        go.transform.SetParent(parent);
        go.transform.position = position;
        return go;
    }

    static T Add<T>(Transform parent, string name, Vector3 position = default(Vector3)) where T : Component
    {
        return Child(parent, name, position).AddComponent<T>();
    }

    // The gaze rig of the scene: an EventSystem with CenterCross holding the head cursor; joystick
    // state as the device reports it at that moment.
    internal static CenterCross Gaze(bool joystick)
    {
        // Set before CenterCross starts, so it sees the joystick state the test wants.
        UnityPublicBusiness.JoystickConnected = joystick;
        GameObject camera = new GameObject("Camera");
        camera.tag = "MainCamera";
        // MainCanvas and HeadCtrl must already exist in the booted scene; if Find returns null
        // these lines throw.
        GameObject.Find("MainCanvas").AddComponent<Canvas>();
        GameObject system = new GameObject("EventSystem");
        // The rig stays inactive while HeadCtrl is moved under it and the cursor children are
        // made, so CenterCross starts only when the system is activated, with the whole hierarchy
        // present.
        system.SetActive(false);
        GameObject headCtrl = GameObject.Find("HeadCtrl");
        headCtrl.transform.SetParent(system.transform);
        Transform head = Child(headCtrl.transform, "head").transform;
        Child(head, "Container");
        Child(head.Find("Container"), "waitting");
        Child(head.Find("Container"), "click");
        CenterCross cross = system.AddComponent<CenterCross>();
        system.SetActive(true);
        return cross;
    }

    // A list screen with one dwell button whose click sends a notification, as the pages set it.
    static BFButton ButtonOnView(string message, object data)
    {
        BaseView view = new GameObject("ListView").AddComponent<ListView>();
        GameObject btn = Child(view.transform, "PlayBtn");
        // Inactive until fillImage is assigned, so the button starts with its fill image set.
        btn.SetActive(false);
        BFButton button = btn.AddComponent<BFButton>();
        button.fillImage = Add<Image>(btn.transform, "Fill");
        btn.SetActive(true);
        // Wires the button's click to send the given message with the given data, which Watch then
        // records.
        view.SetBtnClickMethod("PlayBtn", view.gameObject, message, data);
        return button;
    }

    [Fact]
    public void GazeDwellOnButtonClicksAfterHoverAndClickTimes()
    {
        TestProgram.Boot();
        Gaze(false);
        Watch watch = Listen("DwellPlay");
        BFButton button = ButtonOnView("DwellPlay", "item-7");

        // Registering the button makes it what the gaze ray hits on the next frames.
        EventSystem.RegisterRaycastTarget(button.gameObject);
        EngineHost.Run(40);   // HoverTime 0.1 + ClickTime 0.6 = 42 frames
        Assert.True(button.isSelected);
        Assert.Empty(watch.got);
        // After 40 of the 42 frames, the dwell is well along: the fill is between 0.7 and 1 but no
        // click has been sent.
        Assert.InRange(button.fillImage.fillAmount, 0.7f, 1f);

        Assert.True(TestProgram.StepUntil(() => watch.got.Count > 0, 6));
        Assert.Equal("item-7", watch.got[0][0]);
        // The gazed button is the node CenterCross holds while it is clicked.
        Assert.Same(button, CenterCross.Instance.CurrentNode);

        // ClickAgain, the default: the gaze that stays clicks again after another dwell
        Assert.True(TestProgram.StepUntil(() => watch.got.Count > 1, 60));
    }

    [Fact]
    public void GazeLeavingOrADisabledButtonGivesNoClick()
    {
        TestProgram.Boot();
        Gaze(false);
        Watch watch = Listen("DwellLeave");
        BFButton button = ButtonOnView("DwellLeave", null);

        EventSystem.RegisterRaycastTarget(button.gameObject);
        EngineHost.Run(30);
        // After 30 frames the fill is past 0.2, so a dwell is under way when the gaze leaves.
        Assert.True(button.fillImage.fillAmount > 0.2f);
        EventSystem.UnregisterRaycastTarget(button.gameObject);
        EngineHost.Run(60);
        Assert.False(button.isSelected);
        // Leaving resets both selection and fill, so a later gaze starts its dwell over.
        Assert.Equal(0f, button.fillImage.fillAmount);

        // A disabled button is still selected by the gaze, but its fill stays at 0 and it never
        // clicks.
        button.SetDisable();
        EventSystem.RegisterRaycastTarget(button.gameObject);
        EngineHost.Run(60);
        Assert.True(button.isSelected);
        Assert.Equal(0f, button.fillImage.fillAmount);
        Assert.Empty(watch.got);
    }

    [Fact]
    public void WithJoystickConnectedOkClicksGazedButtonEachTimeWithoutDwell()
    {
        TestProgram.Boot();
        Gaze(false);
        Watch watch = Listen("JoyPlay");
        BFButton button = ButtonOnView("JoyPlay", 3);
        // The connected event is handled on the next frame, after which BFButton.joystickStatus is
        // set.
        UnityPublicBusiness.Raise("sendJoystickStatus", true);
        EngineHost.Step();
        EventSystem.RegisterRaycastTarget(button.gameObject);
        // A minute of gaze on the button with the joystick connected sends no click; the dwell no
        // longer clicks.
        EngineHost.Run(60);
        Assert.True(BFButton.joystickStatus);
        Assert.Empty(watch.got);

        // Each press is held two frames and released for one, so OK gives one click per press: two
        // presses, two notifications.
        for (int i = 0; i < 2; i++)
        {
            CrossPlatformInputManager.PressButton("OK");
            EngineHost.Run(2);
            CrossPlatformInputManager.ReleaseButton("OK");
            EngineHost.Step();
        }
        Assert.Equal(2, watch.got.Count);
        Assert.Equal(3, watch.got[1][0]);
    }

    // A view whose root is the focus root; its nodes are laid out on the screen.
    static BFFocusNavigation Focusable(Transform parent, string name, float x, float y)
    {
        // Nodes are placed by world position, which the nearest-node search measures.
        return Add<BFFocusNavigation>(parent, name, new Vector3(x, y, 0));
    }

    // Built inactive like a prefab; opened by Open, which selects its default focus a frame later.
    static BaseView FocusView()
    {
        PlayerData.HeadControl = false;
        Add<BFRawImage>(null, "CommonDefaultTexture");
        new GameObject("Input").AddComponent<InputTest>();
        GameObject go = new GameObject("ListView");
        // The root's BFFocusNavigation is the focus root; the view stays inactive until Open so
        // its nodes can be added first.
        go.SetActive(false);
        go.AddComponent<BFFocusNavigation>();
        return go.AddComponent<ListView>();
    }

    static void Open(BaseView view, BFFocusNavigation focus)
    {
        view.defaultFocus = focus;
        view.gameObject.SetActive(true);
        EngineHost.Run(2);
        Assert.Same(focus, BFFocusNavigation.selectedNode);
    }

    static void Key(KeyCode key)
    {
        // Pressed for one frame and released the next, so the navigation sees a single key-down.
        Input.Press(key);
        EngineHost.Step();
        Input.Release(key);
        EngineHost.Step();
    }

    [Fact]
    public void DownKeyMovesFocusToTheNearestNodeBelow()
    {
        TestProgram.Boot();
        BaseView view = FocusView();
        // A sits at (0,0), C at (0,-300), D at (50,-100) and B at (0,-100). Down from A reaches B,
        // straight below and nearest; D is as low but off to the side and C is farther. B is made
        // last, so creation order does not decide it.
        BFFocusNavigation a = Focusable(view.transform, "A", 0, 0);
        Focusable(view.transform, "C", 0, -300);
        Focusable(view.transform, "D", 50, -100);
        BFFocusNavigation b = Focusable(view.transform, "B", 0, -100);
        Open(view, a);

        Key(KeyCode.DownArrow);
        Assert.Same(b, BFFocusNavigation.selectedNode);
        Key(KeyCode.UpArrow);
        Assert.Same(a, BFFocusNavigation.selectedNode);
    }

    [Fact]
    public void FocusLeavesAPanelThroughItsParentAndSkipsHiddenNodes()
    {
        TestProgram.Boot();
        BaseView view = FocusView();
        BFFocusNavigation top = Focusable(view.transform, "Top", 0, 0);
        // A1 sits inside the Top panel, so leaving it downward must go through Top.
        BFFocusNavigation a1 = Focusable(top.transform, "A1", -50, 0);
        Focusable(top.transform, "A2", 50, 0);
        BFFocusNavigation near = Focusable(view.transform, "Near", 0, -100);
        BFFocusNavigation bottom = Focusable(view.transform, "Bottom", 0, -200);
        Focusable(bottom.transform, "B1", -50, -200);
        bottom.defaultNode = Focusable(bottom.transform, "B2", 50, -200);
        Open(view, a1);
        // Near, the closest node below, is hidden after the view is open.
        near.gameObject.SetActive(false);

        // From A1 at (-50,0), down leaves Top, skips the hidden Near and enters Bottom at its
        // defaultNode B2 (50,-200), not at B1, although B1 lies straight below A1.
        Key(KeyCode.DownArrow);
        Assert.Same(bottom.defaultNode, BFFocusNavigation.selectedNode);
        // Hiding a node takes it out of the root's children list.
        Assert.DoesNotContain(near, view.GetComponent<BFFocusNavigation>().children);
        Key(KeyCode.DownArrow);   // nothing further down: the focus stays
        Assert.Same(bottom.defaultNode, BFFocusNavigation.selectedNode);
    }

    // A view object as its prefab would be, registered where UIManager looks for it.
    static GameObject Prefab<T>(string name) where T : BaseView
    {
        // Same inactive template as in the framework tests but with no children; a test adds what
        // it needs.
        GameObject go = new GameObject(name);
        go.SetActive(false);
        go.AddComponent<RectTransform>();
        go.AddComponent<T>();
        Resources.Register("UI/" + name, go);
        return go;
    }

    [Fact]
    public void ThemedWidgetsDimWhileInstallConfirmationIsOpen()
    {
        TestProgram.Boot();
        Prefab<ListView>("ListView");
        Add<BFButton>(Prefab<InstallConfirmView>("InstallConfirmView").transform, "CancelBtn");
        GameObject themed = new GameObject("Icon");
        themed.SetActive(false);
        Image image = themed.AddComponent<Image>();
        // The colour has alpha 0.8, so the dimmed colour below can be seen to keep that alpha.
        image.color = new Color(1f, 0.5f, 0.5f, 0.8f);
        themed.AddComponent<BFImageConfig>().imageName = "icon_play";
        Text label = Add<Text>(themed.transform, "Label");
        label.gameObject.AddComponent<BFTextConfig>();
        themed.SetActive(true);
        ViewInfo page = App.UIMgr.OpenView("ListView");
        // Gives the page the data the install popup writes its arguments into.
        page.SetHorizonalVersionData(7, -1, "http://127.0.0.1/game.apk");
        EngineHost.Run(3);
        Assert.Equal(new Color(1f, 0.5f, 0.5f, 0.8f), image.color);   // no atlas sprite: shown as it was

        App.Notifier.SendNotification("OpenInstallConfirmView", "12", 7, "Game");
        EngineHost.Run(2);
        // While the install popup is open the image turns black with its alpha kept, and the label
        // takes the controller's dark colour.
        Assert.Equal(new Color(0, 0, 0, 0.8f), image.color);
        Assert.Equal(GraphicController.instance.darkColor, label.color);
        Assert.Equal("12", page._horizonalData.jaData.resId);
        Assert.Equal(7, page._horizonalData.jaData.resType);

        // Cancelling puts back the image's own colour, turns the label white and clears the stored
        // install data.
        App.UIMgr.GetActivePopup().transform.Find("CancelBtn").GetComponent<BFButton>().OnClick();
        EngineHost.Run(2);
        Assert.False(App.UIMgr.HasPopupOpen);
        Assert.Equal(new Color(1f, 0.5f, 0.5f, 0.8f), image.color);
        Assert.Equal(Color.white, label.color);
        Assert.Null(page._horizonalData.jaData);
    }

    [Fact]
    public void DisconnectAlertCancelClosesThenCallsBackAndLeavesTheInstallActionItsView()
    {
        TestProgram.Boot();
        Prefab<ListView>("ListView");
        Add<BFButton>(Prefab<DisconnectHandleAlertView>("DisconnectHandleAlertView").transform, "CancelBtn");
        Add<BFButton>(Prefab<InstallConfirmView>("InstallConfirmView").transform, "CancelBtn");
        ViewInfo page = App.UIMgr.OpenView("ListView");
        page.SetHorizonalVersionData(7, -1, "http://127.0.0.1/game.apk");
        // Starts true, so false proves the callback ran after the alert had already closed.
        bool popupOpenAtCallback = true;

        App.UIMgr.OpenPopup("DisconnectHandleAlertView");
        GameObject alert = App.UIMgr.GetActivePopup();
        alert.GetComponent<DisconnectHandleAlertView>().SetParam(() => popupOpenAtCallback = App.UIMgr.HasPopupOpen);
        alert.transform.Find("CancelBtn").GetComponent<BFButton>().OnClick();
        Assert.False(popupOpenAtCallback);

        // After the alert, the install popup still opens and stores its data on the page.
        App.Notifier.SendNotification("OpenInstallConfirmView", "12", 7, "Game");
        Assert.NotNull(App.UIMgr.GetActivePopup().GetComponent<InstallConfirmView>());
        Assert.Equal("12", page._horizonalData.jaData.resId);
    }

    // The home page's banner: a masked button with the picture slot, the title and a play button.
    static BFBannar Banner()
    {
        Add<BFRawImage>(null, "CommonDefaultTexture");
        GameObject go = new GameObject("Banner");
        // Inactive until every field is set, so BFBannar starts with its picture, title, button
        // and timings.
        go.SetActive(false);
        go.AddComponent<RectTransform>();
        go.AddComponent<Mask>();
        go.AddComponent<BFButton>();
        BFBannar banner = go.AddComponent<BFBannar>();
        banner.rawImage = Add<BFRawImage>(go.transform, "Bannar");
        // The visible picture's size; the hidden picture is sized zero and takes this size when it
        // becomes the shown one.
        banner.rawImage.GetComponent<RectTransform>().sizeDelta = new Vector2(800, 400);
        banner.text = Add<BFText>(go.transform, "TitleText");
        banner.btnList.Add(Add<BFButton>(go.transform, "PlayBtn"));
        // A 1 second wait plus a 0.5 second slide is why the title changes between 1.5 and 1.7
        // seconds after creation.
        banner.interval = 1f;
        banner.itemMoveDuration = 0.5f;
        go.SetActive(true);
        return banner;
    }

    [Fact]
    public void BannerShowsServerPicturesAndMovesOnEveryInterval()
    {
        TestProgram.Boot(TestProgram.Data("uiwidgets"));
        SettingController.isMaskOpen = true;
        BFBannar banner = Banner();
        CommonListItemVO[] items = {
            new CommonListItemVO { title = "Sea", pic_url = TestProgram.Server.Url + "banner1.png" },
            new CommonListItemVO { title = "Hill", pic_url = TestProgram.Server.Url + "banner2.png" } };
        // Starting at item 0 shows its title, hands the item to the play button and makes a second
        // picture slot named Bannar1.
        banner.CreateBannar(items, 0);
        float start = UnityEngine.Time.time;
        BFButton play = banner.btnList[0];
        Assert.Equal("Sea", banner.text.text);
        Assert.Same(items[0], play.Data);
        RawImage first = banner.rawImage, second = banner.transform.Find("Bannar1").GetComponent<RawImage>();
        // banner1.png and banner2.png have widths 4 and 2, so each slot's width shows it holds its
        // own server picture.
        Assert.True(TestProgram.StepUntil(() => first.texture != null && first.texture.width == 4
            && second.texture != null && second.texture.width == 2, 100));
        Assert.Equal(Vector2.zero, second.rectTransform.sizeDelta);

        Assert.True(TestProgram.StepUntil(() => banner.text.text == "Hill", 200));
        Assert.InRange(UnityEngine.Time.time - start, 1.5f, 1.7f);   // interval, then the slide
        Assert.Same(items[1], play.Data);
        // On each move both the play button and the banner's own button get the item now shown.
        Assert.Same(items[1], banner.GetComponent<BFButton>().Data);
        Assert.Equal(new Vector2(800, 400), second.rectTransform.sizeDelta);
        Assert.Equal(Vector2.zero, first.rectTransform.sizeDelta);
        // After the last item the banner wraps back to the first.
        Assert.True(TestProgram.StepUntil(() => banner.text.text == "Sea", 100));
    }

    [Fact]
    public void LabelShowsItsStringFromTheDeviceLanguageFile()
    {
        TestProgram.Boot();
        // Points the device's language file at the test data file the label reads.
        UnityPublicBusiness.LanguageFile = TestProgram.Data("uiwidgets/strings.json");
        Text label = new GameObject("Label").AddComponent<Text>();
        // Inactive while DUILocalize is set up, so it reads key, prefix, postfix and case when it
        // activates.
        label.gameObject.SetActive(false);
        DUILocalize localize = label.gameObject.AddComponent<DUILocalize>();
        localize.key = "tab_local";
        localize.prefix = "[";
        localize.postfix = "]";
        localize.ToUpper = true;
        label.gameObject.SetActive(true);
        // The string stored under tab_local is upper-cased and wrapped in the prefix and postfix.
        Assert.Equal("[LOCAL]", label.text);
    }

    // A download button as the detail pages hold it: normal face (with percent text and icon)
    // and open face.
    static BFDownloadButton DownloadButton()
    {
        GameObject go = new GameObject("DownloadBtn");
        // Inactive until both faces and both images are assigned, so the button starts with all of
        // them.
        go.SetActive(false);
        BFDownloadButton d = go.AddComponent<BFDownloadButton>();
        d.normalBtn = Add<BFButton>(go.transform, "NormalBtn");
        d.normalBtn.gameObject.AddComponent<Image>();
        Add<Text>(d.normalBtn.transform, "Text");
        Child(d.normalBtn.transform, "BtnIcon");
        d.openBtn = Add<BFButton>(go.transform, "OpenBtn");
        foreach (string name in new[] { "BtnIcon", "IconInstall", "TipText", "InstallText" })
            Child(d.openBtn.transform, name);
        d.fillImage = Add<BFImage>(go.transform, "Fill");
        d.disableImage = Add<BFImage>(go.transform, "Disable");
        go.SetActive(true);
        return d;
    }

    [Fact]
    public void DownloadButtonFollowsDeviceProgressAndOpensOnCompletion()
    {
        TestProgram.Boot();
        Watch refresh = Listen("RefreshDownloadBtn");
        BFDownloadButton button = DownloadButton();
        // With state 2 reported, CheckDownloadType puts the button in the downloading state.
        UnityDownloadBusiness.DownloadState = 2;
        button.CheckDownloadType(1, "42", "Film", "http://127.0.0.1/film.mp4");
        Text percent = button.normalBtn.transform.Find("Text").GetComponent<Text>();
        Assert.Equal(DownloadBtnType.downloading, button.downloadType);

        // Progress comes as a JSON array of entries; the button takes only the one with its own
        // res_id, 42, and shows 37%.
        UnityPublicBusiness.Raise("sendDownloading", "[{\"res_id\":\"9\",\"download_progress\":80},{\"res_id\":\"42\",\"download_progress\":37}]");
        EngineHost.Run(2);
        Assert.Equal("37%", percent.text);
        // Progress and completion for another id leave this button's text and state unchanged.
        UnityPublicBusiness.Raise("sendDownloading", "[{\"res_id\":\"9\",\"download_progress\":90}]");
        UnityPublicBusiness.Raise("sendDownLoadCompleted", "{\"res_id\":\"9\",\"type\":1}");
        EngineHost.Run(2);
        Assert.Equal("37%", percent.text);
        Assert.Equal(DownloadBtnType.downloading, button.downloadType);

        // Completion for its own id switches the button to open and shows the open face.
        UnityPublicBusiness.Raise("sendDownLoadCompleted", "{\"res_id\":\"42\",\"type\":1}");
        EngineHost.Run(2);
        Assert.Equal(DownloadBtnType.open, button.downloadType);
        Assert.True(button.openBtn.gameObject.activeSelf);
        Assert.Empty(refresh.got);   // only the detail pages' types (3, 4, 6, 7) refresh
        // Once open, later progress for the same id no longer changes the text.
        UnityPublicBusiness.Raise("sendDownloading", "[{\"res_id\":\"42\",\"download_progress\":50}]");
        EngineHost.Run(2);
        Assert.Equal("37%", percent.text);
    }

    // The VR head of the scene: the head's camera with two eye cameras and the input canvas, and
    // the head cursor with the input view.
    static MojingVRHead VrHead()
    {
        MojingVRHead head = new GameObject("MojingVRHead").AddComponent<MojingVRHead>();
        Camera main = Add<Camera>(head.transform, "MainCamera");
        Add<Camera>(main.transform, "Left").gameObject.AddComponent<MojingEye>().eye = Mojing.Eye.Left;
        Add<Camera>(main.transform, "Right").gameObject.AddComponent<MojingEye>().eye = Mojing.Eye.Right;
        // Given a mask of 5, so the light sensor test can see it blanked to 0 and put back to 5.
        main.transform.Find("Left").GetComponent<Camera>().cullingMask = 5;
        Child(head.transform, "InputCanvas");
        Transform cursor = Child(GameObject.Find("HeadCtrl").transform, "head").transform;
        Child(cursor, "GALVETIXInputView");
        Child(cursor, "Container");
        Child(cursor.Find("Container"), "click").AddComponent<RectTransform>();
        Child(cursor.Find("Container"), "ResetGyro");
        new GameObject("VRHead").AddComponent<BFMJVRHeadManager>();
        new GameObject("Handle").AddComponent<BFMJVRHandleManager>();
        // One frame lets the head and handle managers start with the head built.
        EngineHost.Step();
        return head;
    }

    [Fact]
    public void GamepadModeTurnsCameraByStickWithinHalfTheLensFov()
    {
        TestProgram.Boot();
        MojingVRHead head = VrHead();
        Transform camera = head.getMainCamera().transform;

        // Mode 1 moves the input view under InputCanvas at depth 4300, and mode 0 below puts it
        // back at 5320 with the canvas hidden.
        GALVETIXInputManager.Instance.ChangeControlMode(1);
        Transform inputView = GameObject.Find("GALVETIXInputView").transform;
        Assert.Equal("InputCanvas", inputView.parent.name);
        Assert.Equal(4300f, inputView.localPosition.z);

        // A full right stick turns the camera; ResetAll below releases it before the mode changes
        // back.
        CrossPlatformInputManager.SetAxis("Horizontal", 1f);
        EngineHost.Run(60);   // 20 degrees a second
        Assert.InRange(camera.rotation.eulerAngles.y, 19f, 21f);
        EngineHost.Run(240);  // held on at 96/2 - 8 degrees from the head
        Assert.InRange(camera.rotation.eulerAngles.y, 39.9f, 40.1f);
        CrossPlatformInputManager.ResetAll();

        GALVETIXInputManager.Instance.ChangeControlMode(0);
        // Back in head mode the camera is under the head again with its stick rotation cleared.
        Assert.Same(head.transform, camera.parent);
        Assert.Equal(Quaternion.identity, camera.rotation);
        Assert.False(head.transform.Find("InputCanvas").gameObject.activeSelf);
        Assert.Equal(5320f, inputView.localPosition.z);
    }

    [Fact]
    public void CoveredSensorBlanksEyeCamerasAndNewGlassesAreReadOnResume()
    {
        TestProgram.Boot();
        VrHead();
        // The manager's left camera is the Left eye camera whose mask was set to 5.
        Camera left = BFMJVRHeadManager.Instance.LeftCamera;

        UnityPublicBusiness.Raise("sendLightSensor", true);
        EngineHost.Step();
        // A covered sensor blanks the eye camera's mask, and an uncovered one puts back 5; time
        // scale stays 1 through both.
        Assert.Equal(0, left.cullingMask);
        UnityPublicBusiness.Raise("sendLightSensor", false);
        EngineHost.Step();
        Assert.Equal(5, left.cullingMask);
        Assert.Equal(1f, UnityEngine.Time.timeScale);

        MojingSDK.GlassInfoJson = "{\"Manufacturer\":{\"ID\":1},\"Product\":{\"ID\":8},\"Glass\":{\"ID\":16}}";
        // A new glasses mode key makes the resume read the glasses info again.
        UnityPublicBusiness.GlassesModeKey = System.Guid.NewGuid().ToString();
        EngineHost.Pause(true);
        EngineHost.Pause(false);
        Assert.True(BFMJVRHeadManager.Instance.IsMojing5Glasses());
        // The info changes but the key does not, so the next resume keeps the earlier result.
        MojingSDK.GlassInfoJson = MojingSDK.GlassInfoJson.Replace("16", "17");
        EngineHost.Pause(true);
        EngineHost.Pause(false);   // same key: not read again
        Assert.True(BFMJVRHeadManager.Instance.IsMojing5Glasses());
    }

    [Fact]
    public void CursorOverlayDrawsAtEachEyesDepthAndScreenFadeCallsBackAtItsEnd()
    {
        TestProgram.Boot();
        GameObject go = new GameObject("Overlay");
        go.SetActive(false);
        CenterOverlay overlay = go.AddComponent<CenterOverlay>();
        overlay.click = new Texture2D(2, 2);
        overlay.waiting = new Texture2D(2, 2);
        // Left camera at x -3, right at x 3, pointer at (3,0,8).
        overlay.LCamera = Add<Camera>(null, "Left", new Vector3(-3, 0, 0));
        overlay.RCamera = Add<Camera>(null, "Right", new Vector3(3, 0, 0));
        overlay.CenterPointer = Child(null, "Pointer", new Vector3(3, 0, 8)).transform;
        go.SetActive(true);
        EngineHost.Step();
        // Each overlay sits at its eye's distance to the pointer: the left eye is sqrt(6*6+8*8) =
        // 10 away, the right eye sqrt(0+8*8) = 8.
        Assert.Equal(10f, MojingSDK.Overlays[1].distance, 3);
        Assert.Equal(8f, MojingSDK.Overlays[2].distance, 3);
        Assert.Equal((int)overlay.click.GetNativeTexturePtr(), MojingSDK.Overlays[1].textureId);
        // Switches the cursor to the waiting texture; it reaches the overlay after the next frame.
        CenterOverlay.ChangeWait();
        EngineHost.Step();
        Assert.Equal((int)overlay.waiting.GetNativeTexturePtr(), MojingSDK.Overlays[2].textureId);

        GameObject screen = new GameObject("Fade");
        GUITexture black = screen.AddComponent<GUITexture>();
        screen.AddComponent<CameraFadeInOut>().fadeOutDuration = 0.5f;
        bool done = false;
        CameraFadeInOut.Instance.FadeOut(() => done = true);
        // At 60 frames a second, 15 frames is 0.25 of the 0.5 second fade: the texture is partly
        // faded and the callback has not run.
        EngineHost.Run(15);
        Assert.InRange(black.color.a, 0.4f, 0.5f);
        Assert.True(black.enabled);
        Assert.False(done);
        // 31 frames in all passes the 0.5 seconds: the callback runs and the texture is disabled.
        EngineHost.Run(16);
        Assert.True(done);
        Assert.False(black.enabled);
    }
}
