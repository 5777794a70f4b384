/*
 * Opens the game detail view and loads its content. "OpenGameDetailView" opens the view with the
 * item bound under "SetAppDetailViewData", then sends that notification. That case requests the
 * detail page for the item's URL. In its callback it stores landscape data on the view info, but
 * only if that view is still on top, and then fills the view. "RefreshDownloadBtn" updates the
 * download button for game types 6 and 7 once a view is cached.
 */
using System;
using System.Collections.Generic;
using DorvaRo;
using UnityEngine;
using Debug = UnityEngine.Debug;

using Horizon;

public class GameDetailViewAction : BaseViewAction
{
    GameDetailView _view;
    public GameDetailViewAction() { }
    public override void HandleNotification(NotificationData notification)
    {
        switch (notification.Name)
        {
            case "OpenGameDetailView":
                {
                    CommonListItemVO vo = (CommonListItemVO)((object[])notification.Data)[0];
                    // 先打开
                    App.UIMgr.OpenView("GameDetailView").SetBindRequestData(vo, "SetAppDetailViewData");
                    // The view component is cached once, and later opens reuse it.
                    if (_view == null)
                    {
                        _view = (GameDetailView)ViewComponent;
                    }
                    // The whole data array is sent on, so its first element is still the
                    // CommonListItemVO.
                    App.Notifier.SendNotification("SetAppDetailViewData", (object[])notification.Data);

                }
                break;
            case "SetAppDetailViewData":
                {
                    CommonListItemVO vo = (CommonListItemVO)((object[])notification.Data)[0];
                    // Records which view was on top when the request was made, so a late reply
                    // does not attach landscape data to a different view.
                    ViewInfo vi = App.UIMgr.GetTopStackView();
                    App.ProxyMgr.GetProxy<CommonDetailViewProxy>().GetDetailAppPageInfo(vo.url.contents, (detailVo) =>
                    {
                        ViewInfo topView = App.UIMgr.GetTopStackView();
                        if (vi.viewId == topView.viewId)
                        {
                            if (detailVo.data != null && detailVo.data.landscape_url != null)
                            {
                                vi.SetHorizonalVersionData(Int32.Parse(detailVo.data.type), -1, detailVo.data.landscape_url.contents);
                            }
                            else
                            {
                                Debug.LogError("url = " + vo.url.contents + ", vo.data == null || vo.data.landscape_url == null ");
                            }
                        }
                        if (detailVo.data == null)
                        {
                            Debug.LogError("vo.url.contents is null : '" + vo.url.contents + "'");
                            return;
                        }
                        // SetContent runs only when data is present, and it reads vo.data right away.
                        _view.SetContent(detailVo);
                    });
                }
                break;

            case "RefreshDownloadBtn":
                int type = (int)((object[])notification.Data)[0];
                int id_Im = (int)((object[])notification.Data)[1];
                // Only game items, types 6 and 7, refresh the button, and only after a view has
                // been cached; id_Im is passed to Refresh.
                if ((type == 7 || type == 6) && _view != null)
                {
                    _view.Refresh(id_Im);
                }
                break;
        }

    }

    public override List<string> ListNotificationString()
    {
        return new List<string>() { "OpenGameDetailView", "SetAppDetailViewData", "RefreshDownloadBtn" };
    }
}
