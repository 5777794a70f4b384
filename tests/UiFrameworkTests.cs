/*
 * Tests UIManager (App.UIMgr) and the popups that App.Notifier opens by name, using view objects
 * built at runtime. Each test calls Boot, then registers with Prefab the views it needs, so
 * UIManager can make them when asked. It then opens views, sends notifications or raises device
 * events with UnityPublicBusiness.Raise, and asserts on object visibility, popup state, label text
 * and the notifications recorded by Watch. Boot clears every registration, so prefabs must be
 * registered after it. StepUntil gives events that are handled on a later frame the frames they
 * need.
 */
using System.Collections.Generic;
using Android.Device;
using DorvaRo;
using Horizon;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The view stack and its popups (job 14), the firmware upgrade popups (job 10) and the popups that
// notifications open by name. Views are prefabs: each test builds the objects a prefab would hold
// and registers them under Resources/UI/<name>, where UIManager looks for a view it cannot find in
// the scene.
public class UiFrameworkTests
{
    /// <summary>
    /// Records every notification sent under the names given to its constructor, in arrival order,
    /// so a test can check that a message went out and what data it carried.
    /// </summary>
    class Watch : IBaseEventAction
    {
        public readonly List<NotificationData> got = new List<NotificationData>();
        public Watch(params string[] names) { foreach (string n in names) App.Notifier.RegisterObserver(n, this); }
        public void HandleNotification(NotificationData n) { got.Add(n); }
        public List<string> ListNotificationString() { return null; }
        /// <summary>
        /// Returns the most recent notification with that name, or null if none arrived, which is
        /// what Assert.NotNull relies on.
        /// </summary>
        public NotificationData Last(string name) { return got.FindLast(n => n.Name == name); }
    }

    // Once its first view is asked for, the start waits for the head nav (served by the default
    // content) and then checks the joystick, the network and the firmware, which registers the
    // firmware callbacks. A test begins after that, with no prefab of an earlier test registered.
    internal static void Boot(string contentFolder = null)
    {
        // Runs before the boot so that UIManager cannot find a prefab left registered by an
        // earlier test in the same process.
        Resources.Clear();
        // The counter is read before booting, so the wait below sees the increase made by this
        // boot and not a count left from an earlier one.
        int checks = UnityFirewareBusiness.UpdateChecks;
        TestProgram.Boot(contentFolder);
        // With a content folder of its own a test skips this wait, so such a test cannot rely on
        // the firmware callbacks being registered.
        if (contentFolder == null)
            Assert.True(TestProgram.StepUntil(() => UnityFirewareBusiness.UpdateChecks > checks));
    }

    internal static GameObject Prefab<T>(string name, params string[] children) where T : BaseView
    {
        GameObject go = new GameObject(name);
        // The template stays inactive and GameObject.Find skips inactive objects, so Shown and the
        // Find-based asserts never see the registered template, only views UIManager has put on
        // screen.
        go.SetActive(false);
        go.AddComponent<RectTransform>();
        foreach (string child in children)
            Child(go.transform, child);
        go.AddComponent<T>();
        Resources.Register("UI/" + name, go);
        return go;
    }

    // "...Btn" children are buttons, "...Text" children labels
    internal static GameObject Child(Transform parent, string name)
    {
        GameObject go = new GameObject(name);
        go.AddComponent<RectTransform>();
        go.transform.SetParent(parent, false);
        // Only the name suffix decides the component; any other child gets just a RectTransform,
        // and a test adds what it needs, as with BigDetailIcon's RawImage.
        if (name.EndsWith("Btn"))
            go.AddComponent<BFButton>();
        else if (name.EndsWith("Text"))
            go.AddComponent<Text>().font = new Font();
        return go;
    }

    internal static void Click(GameObject root, string button)
    {
        // Calls the handler directly, with no gaze or raycast and no frame passing, so anything
        // asserted right after must happen within the click itself.
        Util.GetObjectExactMatch(root, button).GetComponent<BFButton>().OnClick();
    }

    internal static string TextOf(GameObject root, string label)
    {
        return Util.GetObjectExactMatch(root, label).GetComponent<Text>().text;
    }

    /// <summary>
    /// False both for a name with no active object and for one whose object or a parent is hidden.
    /// </summary>
    internal static bool Shown(string name)
    {
        GameObject go = GameObject.Find(name);
        return go != null && go.activeInHierarchy;
    }

    static void Confirmation()
    {
        Prefab<ConfirmationUI>("ConfirmationView", "OKBtn", "CancelBtn", "ContentText");
    }

    static void Frames(int count)
    {
        // The condition never holds, so this just steps exactly count frames; the false result is
        // ignored.
        TestProgram.StepUntil(() => false, count);
    }

    [Fact]
    public void ViewStackOpensAPopupOverAViewAndGoesBackWithTheBoundData()
    {
        Boot();
        // Setting the flag on the template makes the view unload when another view covers it,
        // which the Find below checks.
        Prefab<TestBaseView>("FirstView").GetComponent<BaseView>()._isUnloadOnClose = true;
        Prefab<TestBaseView>("SecondView");
        Confirmation();
        // Registered before the first view opens, so its first data request is recorded as well.
        Watch heard = new Watch("RequestFirstViewData", "OpenHomeHeadView");

        // Stores "page2" and the request name on the view's entry; when the view is made again it
        // sends that request with that data.
        App.UIMgr.OpenView("FirstView").SetBindRequestData("page2", "RequestFirstViewData");
        App.UIMgr.OpenView("SecondView");
        Frames(2);
        Assert.Null(GameObject.Find("FirstView"));   // unloaded when covered
        object[] answer = null;
        GameObject pop = App.UIMgr.ShowConfirmationOkCancel("", "Delete?", false, BasePopupView.PopupView_Type.OK_CANCEL, "OK", "Cancel", (b, o) => answer = new object[] { b });
        Assert.Equal("Delete?", TextOf(pop, "ContentText"));
        // The popup opens over the stack without joining it: the top view is still SecondView.
        Assert.Equal("SecondView", App.UIMgr.GetTopStackView().viewName);

        Click(pop, "OKBtn");
        Assert.Equal(BasePopupView.CALLBACK_BUTTON.OK, answer[0]);
        Assert.False(App.UIMgr.HasPopupOpen);
        Assert.False(pop.activeSelf);

        App.UIMgr.CloseView();   // back: the first view is made again and asks for its data again
        Assert.Equal("FirstView", App.UIMgr.GetTopStackView().viewName);
        Assert.True(Shown("FirstView"));
        Assert.Equal("page2", heard.Last("RequestFirstViewData").Data[0]);
        // Closing the last view empties the stack, and OpenHomeHeadView is then expected to have
        // been sent.
        App.UIMgr.CloseView();
        Assert.Null(App.UIMgr.GetTopStackView());
        Assert.NotNull(heard.Last("OpenHomeHeadView"));
    }

    [Fact]
    public void PersistentAndSectionViewsFollowTheViewTheyBelongTo()
    {
        Boot();
        BindPersistViewContainer bind = Prefab<TestBaseView>("ChannelPageView").AddComponent<BindPersistViewContainer>();
        // All built-in persistent views are turned off, so only the bound list decides what is
        // shown with this view.
        bind.containTopView = bind.containBottomView = bind.containWeatherView = bind.containTopStatusView = false;
        bind.bindPersistentViews = new[] { "InsideUnzipLoadingView" };
        Prefab<LoadingView>("InsideUnzipLoadingView", "ProgressText");
        Prefab<TestBaseView>("DetailView");
        Prefab<TestBaseView>("ListDetailsView");
        Prefab<TestBaseView>("MainDetailsView");

        ViewInfo home = App.UIMgr.OpenView("ChannelPageView");
        // A second open of the view already shown returns the same entry.
        Assert.Same(home, App.UIMgr.OpenView("ChannelPageView"));   // a shown view is not stacked twice
        Assert.True(Shown("InsideUnzipLoadingView"));
        // The first name is shown under the third as its parent, and the second is hidden;
        // swapping the first two names below swaps which one is visible.
        App.UIMgr.ShowMutexSectionView("ListDetailsView", "MainDetailsView", "ChannelPageView");
        Assert.Equal("ChannelPageView", GameObject.Find("ListDetailsView").transform.parent.name);
        App.UIMgr.ShowMutexSectionView("MainDetailsView", "ListDetailsView", "ChannelPageView");
        Assert.False(Shown("ListDetailsView"));
        Assert.True(Shown("MainDetailsView"));

        App.UIMgr.OpenView("DetailView");   // bound to neither
        Assert.False(Shown("InsideUnzipLoadingView"));
        Assert.False(Shown("MainDetailsView"));
        // Closing DetailView shows ChannelPageView again and with it its bound persistent view.
        App.UIMgr.CloseView();
        Assert.True(Shown("InsideUnzipLoadingView"));
    }

    [Fact]
    public void NetworkErrorPopupTakesOnlyOkUntilPressed()
    {
        Boot();
        Confirmation();
        // No frames are stepped before the asserts, so the notification opens the popup
        // synchronously.
        App.Notifier.SendNotification(NotificationKey.OpenNetErrorViewAction);
        GameObject pop = App.UIMgr.GetActivePopup();
        // The fixed message this notification puts in the popup; it offers only OK.
        Assert.Equal("当前网络不可用，请检查你的手机设置！", TextOf(pop, "ContentText"));
        Assert.False(Util.GetObjectExactMatch(pop, "CancelBtn").activeSelf);

        Input.Tap(KeyCode.Backspace);   // the back key would close a popup
        Frames(2);
        // Still open: this popup ignores the back key and can only be closed with OK.
        Assert.True(App.UIMgr.HasPopupOpen);
        Click(pop, "OKBtn");
        Assert.False(App.UIMgr.HasPopupOpen);

        // An ordinary OK popup, by contrast, closes on the back key, showing back handling is
        // restored once the network popup is gone.
        App.UIMgr.ShowConfirmationOkCancel("", "again", false, BasePopupView.PopupView_Type.OK, "OK", "", null);
        Input.Tap(KeyCode.Backspace);
        Frames(2);
        Assert.False(App.UIMgr.HasPopupOpen);
    }

    [Fact]
    public void ForcedFirmwareUpgradeShowsItsProgressAndTheFailure()
    {
        Boot();
        Confirmation();
        Prefab<PopFirewareUpdateView>("PopFirewareUpdateView", "ProgressText");
        // Counting first makes the index below point at the entry this test adds, whatever earlier
        // tests left in the list.
        int updates = UnityFirewareBusiness.Updates.Count;

        // The device callback is handled on a later frame, so the test steps until the popup
        // appears.
        UnityPublicBusiness.Raise("sendFirewareUpdate", (int)FirewareType.MCU, (int)FirewareUpgradeMode.Forced);
        Assert.True(TestProgram.StepUntil(() => App.UIMgr.HasPopupOpen, 10));
        GameObject hint = App.UIMgr.GetActivePopup();
        Assert.EndsWith("（传感器设备）立即升级", TextOf(hint, "ContentText"));
        Assert.False(Util.GetObjectExactMatch(hint, "CancelBtn").activeSelf);
        Click(hint, "OKBtn");
        // Pressing OK on the forced offer records one update request with these arguments.
        Assert.Equal(new object[] { true, 0 }, UnityFirewareBusiness.Updates[updates]);

        UnityPublicBusiness.Raise("sendFirewareUpdateProgress", 0, 0.456f);
        Assert.True(TestProgram.StepUntil(() => App.UIMgr.HasPopupOpen, 10));
        GameObject progress = App.UIMgr.GetActivePopup();
        // 0.456 gives 45.6 percent, shown rounded as " 46%" with a leading space.
        Assert.Equal(" 46%", TextOf(progress, "ProgressText"));
        Assert.Equal(UpgradeStatus.Uploading, FirewareUpgrade.CurrentUpgradeStatus);
        UnityPublicBusiness.Raise("sendFirewareUpdateProgress", 0, 1f);
        Assert.True(TestProgram.StepUntil(() => TextOf(progress, "ProgressText") == " 100%", 10));
        // A progress of 1 shows " 100%" and moves the status to Uplaoded.
        Assert.Equal(UpgradeStatus.Uplaoded, FirewareUpgrade.CurrentUpgradeStatus);

        UnityPublicBusiness.Raise("sendHMDUpgradeResult", false);
        // A false result replaces the progress popup with the failure message.
        Assert.True(TestProgram.StepUntil(() => App.UIMgr.GetActivePopup() != progress, 10));
        Assert.False(progress.activeSelf);
        Assert.Equal("升级失败，固件已自动恢复到之前版本！", TextOf(App.UIMgr.GetActivePopup(), "ContentText"));
    }

    [Fact]
    public void DeclinedFirmwareIsRecordedAndNoOfferCoversAPlayer()
    {
        Boot();
        Confirmation();
        Prefab<PicturePlayView>("PicturePlayView");
        // Counted first so the check below sees exactly one new record.
        int records = UnityFirewareBusiness.VersionRecords;

        UnityPublicBusiness.Raise("sendFirewareUpdate", (int)FirewareType.BLE, (int)FirewareUpgradeMode.Unforced);
        Assert.True(TestProgram.StepUntil(() => App.UIMgr.HasPopupOpen, 10));
        Assert.EndsWith("（输入设备）是否升级？", TextOf(App.UIMgr.GetActivePopup(), "ContentText"));
        // Cancel is shown only for the unforced offer; pressing it records the declined version.
        Click(App.UIMgr.GetActivePopup(), "CancelBtn");
        Assert.Equal(records + 1, UnityFirewareBusiness.VersionRecords);
        // input is whole again: the back key closes a popup
        App.UIMgr.ShowConfirmationOkCancel("", "", false, BasePopupView.PopupView_Type.OK, "OK", "", null);
        Input.Tap(KeyCode.Backspace);
        Frames(2);
        Assert.False(App.UIMgr.HasPopupOpen);

        // While this player view is open, even a forced offer opens no popup within five frames.
        App.UIMgr.OpenView("PicturePlayView");
        UnityPublicBusiness.Raise("sendFirewareUpdate", (int)FirewareType.MCU, (int)FirewareUpgradeMode.Forced);
        Frames(5);
        Assert.False(App.UIMgr.HasPopupOpen);
    }

    [Fact]
    public void LoadingViewShowsTheUnzipProgress()
    {
        Boot();
        Prefab<LoadingView>("InsideUnzipLoadingView", "ProgressText");
        App.Notifier.SendNotification(NotificationKey.OpenLoadingActionView);
        // Same rounding as the firmware progress: 0.456 is shown as " 46%".
        App.Notifier.SendNotification(NotificationKey.PostUnZippingProgress, 0.456f);
        Assert.True(Shown("InsideUnzipLoadingView"));
        Assert.Equal(" 46%", TextOf(GameObject.Find("InsideUnzipLoadingView"), "ProgressText"));
        App.Notifier.SendNotification(NotificationKey.CloseLoadingActionView);
        Assert.False(Shown("InsideUnzipLoadingView"));
    }

    [Fact]
    public void DescriptionPopupCallsBackWhenClosed()
    {
        Boot();
        Prefab<OnlineDespDetailPopView>("OnlineDespDetailPopView", "CloseBtn", "TitleText", "ContentText");
        // A single-element array lacks the text, so no popup opens.
        App.Notifier.SendNotification(CONSTANT.OpenOnlineDespDetailPopView, new object[] { "only a title" }, o => { });
        Assert.False(App.UIMgr.HasPopupOpen);   // a title and a text are needed

        // Starts non-null, so Assert.Null below proves the close callback ran and passed null.
        object closed = "open";
        App.Notifier.SendNotification(CONSTANT.OpenOnlineDespDetailPopView, new object[] { "Film", "A long story" }, o => closed = o);
        GameObject pop = App.UIMgr.GetActivePopup();
        Assert.Equal("Film", TextOf(pop, "TitleText"));
        Assert.Equal("A long story", TextOf(pop, "ContentText"));
        Click(pop, "CloseBtn");
        Assert.Null(closed);
        Assert.False(App.UIMgr.HasPopupOpen);
    }

    [Fact]
    public void ScreenshotPagerShowsTheArrowsThatLeadSomewhere()
    {
        // Serves the test's own data folder, whose shot1.png and shot2.png have widths 1 and 2, so
        // the loaded texture's width tells which picture is shown.
        Boot(TestProgram.Data("uiframework"));
        GameObject view = Prefab<TopicPopView>("TopicPopView", "LeftBtn", "RightBtn", "CloseBtn");
        Child(view.transform, "BigDetailIcon").AddComponent<RawImage>();
        List<string> shots = new List<string> { TestProgram.Server.Url + "shot1.png", TestProgram.Server.Url + "shot2.png" };

        // Index 1 opens on the last shot: the right arrow is hidden and the left arrow shown.
        App.Notifier.SendNotification(CONSTANT.TopicPop, shots, 1);
        GameObject pop = App.UIMgr.GetActivePopup();
        RawImage image = Util.GetObjectExactMatch(pop, "BigDetailIcon").GetComponent<RawImage>();
        Assert.True(TestProgram.StepUntil(() => image.texture != null && image.texture.width == 2));
        Assert.True(Util.GetObjectExactMatch(pop, "LeftBtn").activeSelf);
        Assert.False(Util.GetObjectExactMatch(pop, "RightBtn").activeSelf);
        // Going left reaches index 0, the first shot, so now only the right arrow leads somewhere.
        Click(pop, "LeftBtn");
        Assert.True(TestProgram.StepUntil(() => image.texture != null && image.texture.width == 1));
        Assert.False(Util.GetObjectExactMatch(pop, "LeftBtn").activeSelf);
        Assert.True(Util.GetObjectExactMatch(pop, "RightBtn").activeSelf);
        Click(pop, "CloseBtn");
        Assert.False(App.UIMgr.HasPopupOpen);
    }

    [Fact]
    public void HandleGuideLeavesTheInstallPopupItsAction()
    {
        Boot();
        Prefab<TestBaseView>("GameDetailView");
        Prefab<OnlyHandleControlGuideView>("OnlyHandleControlGuideView", "CancelBtn");
        Prefab<InstallConfirmView>("InstallConfirmView", "CancelBtn");
        // Gives the top stack view the data that the install popup writes into and clears.
        App.UIMgr.OpenView("GameDetailView").SetHorizonalVersionData(10, 0, "game.js");

        bool guided = false;
        // Cancel on the guide runs the callback given by SetParam.
        App.UIMgr.OpenPopup("OnlyHandleControlGuideView").viewPanel.GetComponent<OnlyHandleControlGuideView>().SetParam(() => guided = true);
        Click(App.UIMgr.GetActivePopup(), "CancelBtn");
        Assert.True(guided);

        // The three arguments are stored as the top view's jaData and stay there until the popup
        // is cancelled.
        App.Notifier.SendNotification("OpenInstallConfirmView", "12", 3, "Racing");
        Assert.Equal("InstallConfirmView", App.UIMgr.GetActivePopup().name);
        JumpAdditionalData install = App.UIMgr.GetTopStackView()._horizonalData.jaData;
        Assert.Equal(new object[] { "12", 3, "Racing" }, new object[] { install.resId, install.resType, install.resTitle });
        Click(App.UIMgr.GetActivePopup(), "CancelBtn");
        Assert.False(App.UIMgr.HasPopupOpen);
        Assert.Null(App.UIMgr.GetTopStackView()._horizonalData.jaData);
    }
}
