/*
 * These tests check that each message path through the app's hub delivers, on the main thread,
 * what a worker thread or the device sends. The paths are the event manager, the device callbacks,
 * the download-progress subject and the notifier. Each test boots a fresh program and raises its
 * input from a worker thread or through UnityPublicBusiness. It then steps the main loop with
 * TestProgram.StepUntil until the effect appears, because delivery happens in those steps rather
 * than at the moment of sending.
 */
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Android.Device;
using DorvaRo;
using Xunit;

// Jobs 8, 9, 11, 13: events, device services and callbacks, download progress, notifications.
public class AppHubTests
{
    /// <summary>
    /// Keeps the last payload of each callback; null means the callback has not run, and a test
    /// resets it to null to detect a later call.
    /// </summary>
    class Observer : IObserver
    {
        public object updated, finished;
        public void OnUpdate(object data) { updated = data; }
        public void OnFinish(object data) { finished = data; }
    }

    [Fact]
    public void EventSentFromWorkerThreadReachesHandlerOnMainThread()
    {
        TestProgram.Boot();
        int mainThread = Thread.CurrentThread.ManagedThreadId;
        int handledOn = 0;
        EventCallback handler = e => handledOn = Thread.CurrentThread.ManagedThreadId;
        App.EventMgr.RegisterHandler("TestEvent", handler);

        // Wait() makes the send finish before the check below, so a handledOn of 0 shows that the
        // handler was queued rather than run on the worker thread.
        Task.Run(() => App.EventMgr.SendEvent(new NotificationEvent("TestEvent"))).Wait();
        Assert.Equal(0, handledOn);
        Assert.True(TestProgram.StepUntil(() => handledOn != 0, 5));
        Assert.Equal(mainThread, handledOn);

        handledOn = 0;
        App.EventMgr.UnRegisterHandler("TestEvent", handler);
        App.EventMgr.SendEvent(new NotificationEvent("TestEvent"));
        // The predicate never holds, so this only runs two steps, giving any queued event its
        // chance to arrive before the assertion.
        TestProgram.StepUntil(() => false, 2);
        Assert.Equal(0, handledOn);
    }

    [Fact]
    public void DeviceCallbacksReachSubscribersThroughAndroidProxy()
    {
        TestProgram.Boot();
        NetworkType network = NetworkType.None;
        HistoryDataList history = null;
        AndroidCallback.Instance.NetworkCallback = n => network = n;
        AndroidCallback.Instance.HistoryCallback = h => history = h;

        // the device calls the proxy that App.Start registered, on its own thread
        Task.Run(() =>
        {
            // The raw value 4 must arrive as NetworkType.Wifi, as asserted below; the other tests
            // also put Network back to 4.
            UnityPublicBusiness.Raise("sendNetwork", 4);
            UnityPublicBusiness.Raise("sendHistory", "{\"status\":1,\"total\":1,\"data\":[{\"video_id\":\"v1\",\"video_name\":\"a\"}]}");
        }).Wait();
        // Only the history is waited for; the network value is then expected to have been
        // delivered already.
        Assert.True(TestProgram.StepUntil(() => history != null, 10));
        Assert.Equal(NetworkType.Wifi, network);
        Assert.Equal(1, history.total);
    }

    [Fact]
    public void DownloadProgressReachesObserversUntilTheyDetach()
    {
        TestProgram.Boot();
        Observer observer = new Observer();
        DownloadProgressSubject.Instance.Attach(observer);
        try
        {
            // Both entries have res_id "7", so the observer's dictionary is keyed by res_id and
            // holds one entry, which carries the later progress of 45.
            UnityPublicBusiness.Raise("sendDownloading", "[{\"res_id\":\"7\",\"download_progress\":40},{\"res_id\":\"7\",\"download_progress\":45}]");
            Assert.True(TestProgram.StepUntil(() => observer.updated != null, 10));
            Dictionary<string, DownloadingData> progress = (Dictionary<string, DownloadingData>)observer.updated;
            Assert.Single(progress);
            Assert.Equal(45, progress["7"].download_progress);

            UnityPublicBusiness.Raise("sendDownLoadCompleted", "{\"res_id\":\"7\"}");
            Assert.True(TestProgram.StepUntil(() => observer.finished != null, 10));
        }
        finally
        {
            // Detaching in finally keeps a failed assertion from leaving this observer attached to
            // the singleton subject for later tests.
            DownloadProgressSubject.Instance.Detach(observer);
        }
        // After Detach, an empty progress list raised over three steps must leave updated at null,
        // so the detached observer is no longer called.
        observer.updated = null;
        UnityPublicBusiness.Raise("sendDownloading", "[]");
        TestProgram.StepUntil(() => false, 3);
        Assert.Null(observer.updated);
    }

    [Fact]
    public void NotificationsReachTheRegisteredActionsAndTheirViews()
    {
        TestProgram.Boot();
        BaseViewAction action = App.Notifier.UIRegister.GetAction("NoteViewAction");
        Assert.NotNull(action);

        // a view attaches itself to its action by name in ViewBind
        UnityEngine.GameObject go = new UnityEngine.GameObject("NoteView");
        NoteView view = go.AddComponent<NoteView>();
        // Binds the view to the named action; the action then exposes it as ViewComponent.
        view.RegisterAction("NoteViewAction");
        Assert.Same(view, action.ViewComponent);

        // an unknown action gets no view
        App.Notifier.UIRegister.RegisterViewComponent("NoSuchAction", view);
        // Registering a view under an unregistered name leaves the existing binding of the real
        // action unchanged.
        Assert.Same(view, action.ViewComponent);

        // an unknown name reaches nobody; the net error's name reaches its action, which shows the popup
        PagesTests.ConfirmationPrefab();
        NetErrorViewAction netError = (NetErrorViewAction)App.Notifier.UIRegister.GetAction("NetErrorViewAction");
        // An unregistered notification name with arguments must reach no action, so no popup
        // object is created.
        App.Notifier.SendNotification("NoSuchNotification", 1, 2);
        Assert.Null(netError._viewObj);
        App.Notifier.SendNotification(NotificationKey.OpenNetErrorViewAction);
        Assert.NotNull(netError._viewObj);
        // The object the action stores is the popup that UIManager reports as active.
        Assert.Same(App.UIMgr.GetActivePopup(), netError._viewObj);
    }
}
