/*
 * Routes local-media notifications to MainLocalDetailsView and switches it among the local,
 * download, downloaded and fly modes. Each init case removes the other modes' actions, sets the
 * page number and calls SwitchDetail. Only download mode attaches the view to
 * DownloadProgressSubject; the local and downloaded modes detach it. Sort, refresh, paging and
 * thumbnail notifications go straight to the view.
 */
using System.Collections.Generic;
using Horizon;
using UnityEngine;
namespace DorvaRo{
	public class MainLocalDetailsViewAction : BaseViewAction {
		
		//View组件
		MainLocalDetailsView _view;
		private static Dictionary<string, int> _notifications = new Dictionary<string, int>();
    public MainLocalDetailsViewAction() { }

    public override void HandleNotification(NotificationData notification)
    {
        // The view reference is refreshed whenever a view component exists; otherwise the cases
        // below use the last one set.
        if (ViewComponent != null)
        {
            _view = (MainLocalDetailsView)ViewComponent;
        }
        switch (notification.Name)
        {
            case "LocalViewFlipOver":
                // The payload's first element is the page to show.
                _view.SetPageData((int)((object[])notification.Data)[0]);
                break;
            case "LocalViewInitLocalData":
                // Downloaded-mode actions and progress updates are removed before the local page
                // number is applied.
                _view.RemoveDownloadedAction();
                DownloadProgressSubject.Instance.Detach(_view);
                _view.SetPageNum((int)((object[])notification.Data)[0]);
                _view.AddLocalAction();
                _view.SwitchDetail(LocalType.local);
                DebugHelper.Log("GlobalUIVariables.LocalViewInitLocalData");
                // The video data request is made last, after the view has switched to local mode.
                Services.LocalService.GetVideoData();
                break;
            case "LocalViewInitDownloadData":
                _view.RemoveLocalAction();
                _view.RemoveDownloadedAction();
                // Download mode clears the page view, starts at page 1, and is the only mode that
                // attaches the view to DownloadProgressSubject.
                _view.ClearPageView();
                _view.SetPageNum(1);
                _view.SwitchDetail(LocalType.download);
                DownloadProgressSubject.Instance.Attach(_view);
                break;
            case "LocalViewInitDownloadedData":
                _view.RemoveLocalAction();
                _view.SetPageNum(1);
                _view.SwitchDetail(LocalType.downloaded);
                _view.AddDownloadedAction();
                DownloadProgressSubject.Instance.Detach(_view);
                // Finished-download info is requested after the downloaded actions have been
                // added.
                Services.DownloadService.GetDownloadInfo();
                break;
            case "LocalViewInitFlyData":
                _view.SetPageNum(1);
                // Any network type other than Wifi shows a popup with fixed text and an empty
                // callback. In that case the view stays in its current mode, although the page
                // number has already been set to 1.
                if (Services.PublicService.GetNetworkType() != NetworkType.Wifi)
                {
                    App.UIMgr.ShowConfirmationOkCancel("提示", "网络已断开", true, BasePopupView.PopupView_Type.OK, string.Empty, string.Empty,
                        delegate (BasePopupView.CALLBACK_BUTTON btn, object obj)
                        {
                        });
                }
                else
                {
                    // A null payload refreshes devices, unless a forward is pending. Then the flag
                    // is cleared, and devices are refreshed only if GetFlyScreenCurrent returns
                    // false; otherwise _canBeback is set.
                    if ((object[])notification.Data==null)
                    {
                        if (BFLocalDetail._forwarding)
                        {
                            BFLocalDetail._forwarding=false;
                            DebugHelper.Log("xx,MainLocalDetailsViewAction,notification.Data == null,_forwarding");
                            if (!Services.LocalService.GetFlyScreenCurrent())
                            {
                                DebugHelper.Log("xx,MainLocalDetailsViewAction,notification.Data == null,_forwarding=false");
                                Services.LocalService.FreshDevices();
                            }
                            else
                            {
                                DebugHelper.Log("xx,MainLocalDetailsViewAction,notification.Data == null,_forwarding=true");
                                BFLocalDetail._canBeback = true;
                            }
                        }
                        else
                        {
                            DebugHelper.Log("xx,MainLocalDetailsViewAction,notification.Data == null");
                            Services.LocalService.FreshDevices();
                        }
                    }
                    else
                    {
                        DebugHelper.Log("xx,MainLocalDetailsViewAction,notification.Data != null" + ((object[])notification.Data)[0].ToString());
                        // With a payload, the string "GetFlyScreenBack" requests the back action,
                        // "Vertical" triggers no service call, and any other string is passed to
                        // GetFlyScreenForward.
                        if (((object[])notification.Data)[0].ToString() == "GetFlyScreenBack")
                        {
                            Services.LocalService.GetFlyScreenBack();
                        }
                        else if (((object[])notification.Data)[0].ToString() != "Vertical")
                        {
                            DebugHelper.Log("xx,MainLocalDetailsViewAction,notification.Data = " +((object[])notification.Data)[0].ToString());
                            Services.LocalService.GetFlyScreenForward(((object[])notification.Data)[0].ToString());
                        }
                    }
                    // On Wifi, fly mode is entered after the service calls in every branch.
                    _view.RemoveLocalAction();
                    _view.RemoveDownloadedAction();
                    _view.SwitchDetail(LocalType.fly);
                    _view.AddFlyAction();
                }
                break;
            case "LocalRefresh":
                _view.ScreenRefresh();
                break;
            case "LocalSortByName":
                _view.SortByName();
                break;
            case "LocalSortBySize":
                _view.SortBySize();
                break;
            case "LocalSortByTime":
                _view.SortByTime();
                break;
            case "ThumbnailCallback":
                _view.ThumbnailCallback((string)((object[])notification.Data)[0]);
                break;
            case "ReadyOpenPanoramaVideoPlayView":
                // Show4k runs only when the view exists and is active in the hierarchy, so a
                // hidden view ignores the request.
                if (_view != null && _view.gameObject.activeInHierarchy)
                {
                    _view.Show4k((object[])notification.Data);
                }
                break;
        }
    }

    public override List<string> ListNotificationString() {
        return new List<string>
        {
            "LocalViewFlipOver",
            "LocalViewInitLocalData",
            "LocalViewInitDownloadData",
            "LocalViewInitDownloadedData",
            "LocalViewInitFlyData",
            "LocalSortByName",
            "LocalSortBySize",
            "LocalSortByTime",
            "LocalRefresh",
            "ThumbnailCallback",
            "ReadyOpenPanoramaVideoPlayView"
        };
    }  
}
}
