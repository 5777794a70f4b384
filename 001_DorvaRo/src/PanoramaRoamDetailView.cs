/*
 * Shows the detail page of one panorama roaming item, which must be downloaded before it can be
 * opened. The action follows the same path as the picture detail page: it binds the item, asks
 * CommonDetailViewProxy for page info, sets landscape data only while the same view is on top, and
 * runs SetContent whenever data came back. SetContent also sets up the BFDownloadButton under
 * DownloadController. Its normal button starts a download, and its open button sends the
 * downloaded file's address to the picture player in roaming mode. A RefreshDownloadBtn
 * notification of type 3 re-binds the open button through Refresh, using the item kept by the last
 * SetContent.
 */
using DorvaRo;
using Horizon;
using static Services;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;


/*

	PanoramaRoamDetailViewAction

	PanoramaRoamDetailView

*/

public class PanoramaRoamDetailView : BaseView
{
    /// <summary>
    /// The last item shown, kept for Refresh.
    /// </summary>
    private PanoramaRoamDetailPageVO _vo;

    public PanoramaRoamDetailView() { }


    public override void ViewBind()
    {
        base.ViewBind();
        RegisterAction(typeof(PanoramaRoamDetailViewAction).Name);
    }

    public void SetContent(PanoramaRoamDetailPageVO vo)
    {
        _vo = vo;
        SetLabel(gameObject, "TitleText", vo.data.title);
        SetLabel(gameObject, "DetailDescriptionText", UtilsTools.FormatStringByMaxNum(vo.data.desc, GlobalConstData.MaxTextNum));
        SetLabel(gameObject, "VideoSpecText", "免费");
        SetLabel(gameObject, "InfoText", "全景漫游 / " + vo.data.size + " / " + vo.data.source);
        SetLabel(gameObject, "ScoreText", vo.data.score);

        AddTexture("BigDetailIcon", gameObject, vo.data.thumb_pic_url[0]);

        GameObject moveInfoBtn = GetChild("MoveInfoBtn", gameObject);
        if (vo.data.desc.Length < 88)
        {
            moveInfoBtn.SetActive(false);
        }
        else
        {
            moveInfoBtn.SetActive(true);
            SetBtnClickMethod("MoveInfoBtn", gameObject, () =>
            {
                App.Notifier.SendNotification(CONSTANT.OpenOnlineDespDetailPopView, vo.data.title, vo.data.desc);
            });
        }
        GameObject downloadController = GetChild("DownloadController", gameObject);
        var bfDownloadBtn = downloadController.GetComponent<BFDownloadButton>();
        // Gives the button this resource's type, id, title and url, so it can pick its state for
        // this resource.
        bfDownloadBtn.CheckDownloadType(int.Parse(vo.data.type), vo.data.res_id, vo.data.title, vo.data.download_url);
        bfDownloadBtn.normalBtn.onClick = () =>
        {
            // Without a network, the net-error view opens and no download starts.
            if (!PublicService.IsNetWorkReachable())
            {
                App.Notifier.SendNotification(CONSTANT.OpenNetErrorViewAction);
                return;
            }
            // Copies the item fields; the first thumbnail doubles as the icon, and package_name is
            // empty.
            DownloadData data = new DownloadData();
            data.download_url = vo.data.download_url;
            data.icon_url = vo.data.thumb_pic_url[0];
            data.res_id = vo.data.res_id;
            data.size = vo.data.size;
            data.title = vo.data.title;
            data.type = int.Parse(vo.data.type);
            data.package_name = string.Empty;

            DownloadService.StartDownload(data);
            // Right after the download starts, the button state for res_id is set with false.
            bfDownloadBtn.SetDownloadType(vo.data.res_id, false);
        };

        bfDownloadBtn.openBtn.onClick = () =>
        {
            // The player gets a one-element array holding the argument array: the mode key, the
            // item data, and the local path that DownloadService gives for this type, id, title
            // and url.
            var param = new object[] { new object[] { "PicturePlayView_Roaming", vo.data, DownloadService.GetDownloadedDataURL(int.Parse(vo.data.type), vo.data.res_id, vo.data.title, vo.data.download_url) } };
            App.Notifier.SendNotification("PicturePlayView", param);
        };
    }

    /// <summary>
    /// Re-binds only the open button, reading _vo at click time; SetContent must have run first,
    /// since _vo is null until then.
    /// </summary>
    public void Refresh(int id)
    {
        GameObject downloadController = GetChild("DownloadController", gameObject);
        var bfDownloadBtn = downloadController.GetComponent<BFDownloadButton>();
        bfDownloadBtn.openBtn.onClick = () =>
        {
            var param = new object[] { new object[] { "PicturePlayView_Roaming", _vo.data, DownloadService.GetDownloadedDataURL(int.Parse(_vo.data.type), _vo.data.res_id, _vo.data.title, _vo.data.download_url) } };
            App.Notifier.SendNotification("PicturePlayView", param);
        };
    }
}


public class PanoramaRoamDetailViewAction : BaseViewAction
{
    private PanoramaRoamDetailView _view;

    public PanoramaRoamDetailViewAction() { }

    public override void HandleNotification(NotificationData notification)
    {
        switch (notification.Name)
        {
            case CONSTANT.OpenPanoramaRoamDetailView:
                {
                    var vo = (CommonListItemVO)((object[])notification.Data)[0];

                    // Same order as the picture page: open and bind, cache the view, then send the
                    // data notification handled below.
                    App.UIMgr.OpenView(UIViewName.PanoramaRoamDetailView).SetBindRequestData(vo, CONSTANT.SetPanoramaRoamDetailData, true);
                    if (_view == null)
                    {
                        _view = (PanoramaRoamDetailView)ViewComponent;
                    }
                    App.Notifier.SendNotification(CONSTANT.SetPanoramaRoamDetailData, (object[])notification.Data);
                    break;
                }
            case CONSTANT.SetPanoramaRoamDetailData:
                {
                    var vo = (CommonListItemVO)(((object[])notification.Data)[0]);
                    ViewInfo viewInfo = App.UIMgr.GetTopStackView(); 
                    App.ProxyMgr.GetProxy<CommonDetailViewProxy>().GetPanoramaRoamPageInfo(vo.url.contents, (detailVo) =>
                    {
                        ViewInfo viewInfoAfterSend = App.UIMgr.GetTopStackView();
 
                        // The landscape data goes onto the view only if it is still on top.
                        if (viewInfo.viewId == viewInfoAfterSend.viewId)
                        {
                            if (detailVo.data != null && detailVo.data.landscape_url != null)
                            {
                                viewInfo.SetHorizonalVersionData(int.Parse(detailVo.data.type), -1, detailVo.data.landscape_url.contents, string.Empty, string.Empty, null);
                            }
                            else
                            {
                                UnityEngine.Debug.LogError("url = " + vo.url.contents + ", vo.data == null || vo.data.landscape_url == null ");
                            }
                        }

                        if (detailVo.data != null)
                        {
                            _view.SetContent(detailVo);
                        }
                    });
                    break;
                }
            case CONSTANT.RefreshDownloadBtn:
                {
                    // Data holds the type and the resource id as boxed ints; only type 3 refreshes
                    // this page.
                    int type = (int)((object[])notification.Data)[0];
                    int resId = (int)((object[])notification.Data)[1];
                    if (type == 3 && _view != null)
                    {
                        // _view is set only by the Open case; before any Open there is no page
                        // to refresh.
                        _view.Refresh(resId);
                    }
                    break;
                }
        }
    }

    public override List<string> ListNotificationString()
    {
        return new List<string>()
        {
            CONSTANT.OpenPanoramaRoamDetailView,
            CONSTANT.SetPanoramaRoamDetailData,
            CONSTANT.RefreshDownloadBtn,
        };
    }
}
