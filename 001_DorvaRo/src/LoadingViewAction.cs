/*
 * Shows and hides the persistent InsideUnzipLoadingView, logs download progress, and passes unzip
 * progress to LoadingView. For the progress notifications, data is an object array whose first
 * item carries the value.
 */
using System.Collections.Generic;
using Horizon;
using DorvaRo;

public class LoadingViewAction : BaseViewAction
{
    private LoadingView _view;

    public override void HandleNotification(NotificationData notification)
    {
        if (_view == null)
        {
            _view = (LoadingView)ViewComponent;
        }

        switch (notification.Name)
        {
            case NotificationKey.OpenLoadingActionView:
                // Checked first so a view that is already showing is not shown again.
                if (!App.UIMgr.IsPersistentViewShow("InsideUnzipLoadingView"))
                {
                    App.UIMgr.ShowPersistentView("InsideUnzipLoadingView");
                }
                break;
            case NotificationKey.CloseLoadingActionView:
                App.UIMgr.HidePersistentView("InsideUnzipLoadingView");
                break;
            case NotificationKey.PostDownloadingProgress:
                object progressData = ((object[])notification.Data)[0];
                // Accepts either a progress info object or a boxed float; anything else throws on
                // the cast.
                var downloadProgress = progressData is HttpDownloadingProgressInfo ? ((HttpDownloadingProgressInfo)progressData).progress : (float)progressData;
                // Download progress only goes to the error log; nothing changes on screen.
                DebugHelper.LogError(downloadProgress);
                break;
            case NotificationKey.PostUnZippingProgress:
                // Must be a boxed float. A boxed double or int throws on unboxing.
                var unZipProgress = (float)((object[])notification.Data)[0];
                // Without a bound view, the progress value is dropped.
                if (_view != null)
                {
                    _view.UpdateProgress(unZipProgress);
                }
                break;
        }
        
    }

    public override List<string> ListNotificationString()
    {
        return new List<string>()
        {
            NotificationKey.OpenLoadingActionView, //打开等待界面
            NotificationKey.CloseLoadingActionView,//关闭等待界面
            NotificationKey.PostDownloadingProgress,//下载进度
            NotificationKey.PostUnZippingProgress, //解压进度
        };
    }
}
