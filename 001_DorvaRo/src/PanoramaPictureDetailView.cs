/*
 * Shows the detail page of one panorama picture. Opening takes a list item, opens the view with
 * that item as bound request data, then re-sends it as SetPanoramaPictureDetail. That notification
 * asks CommonDetailViewProxy for the page info by the item's url. The reply is applied in two
 * parts: landscape data goes onto the view that was on top at request time, but only if it is
 * still on top. SetContent fills the labels, the image and the buttons whenever data came back.
 * The more-info button opens the shared description popup, and the play button opens the picture
 * player in normal mode.
 */
using System.Collections.Generic;
using Horizon;
using UnityEngine;
using UnityEngine.UI;
using DorvaRo;


/*

    PanoramaPictureDetailViewAction

    PanoramaPictureDetailView

*/

public class PanoramaPictureDetailView : BaseView
{
    public PanoramaPictureDetailView() { }

    public override void ViewBind()
    {
        base.ViewBind();
        RegisterAction(typeof(PanoramaPictureDetailViewAction).Name);
    }

    public void SetContent(PanoramaPictureDetailPageVO vo)
    {
        SetLabel(gameObject, "TitleText", vo.data.title);
        // The description is shortened to GlobalConstData.MaxTextNum here; a description of 88
        // characters or more also gets the more-info button with the full text.
        SetLabel(gameObject, "DetailDescriptionText", UtilsTools.FormatStringByMaxNum(vo.data.desc, GlobalConstData.MaxTextNum));
        SetLabel(gameObject, "VideoSpecText", "免费");
        // Joins the fixed prefix, the size and the source with " / ".
        SetLabel(gameObject, "InfoText", "全景图片 / " + vo.data.size + " / " + vo.data.source);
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
 
        // Play sends the mode key "PicturePlayView_Normal" together with the item data.
        SetBtnClickMethod("PlayBtn", gameObject, "PicturePlayView", new object[] { "PicturePlayView_Normal", vo.data });
    }
}


public class PanoramaPictureDetailViewAction : BaseViewAction
{
    /// <summary>
    /// Taken from ViewComponent on the first open and kept for later replies.
    /// </summary>
    private PanoramaPictureDetailView _view;

    public PanoramaPictureDetailViewAction() { }

    public override void HandleNotification(NotificationData notification)
    {
        switch (notification.Name)
        {
            case CONSTANT.OpenPanoramaPictureDetailView:
                {
                    // Data is an object array with the list item first.
                    var vo = (CommonListItemVO)((object[])notification.Data)[0];

                    App.UIMgr.OpenView(UIViewName.PanoramaPictureDetailView).SetBindRequestData(vo, CONSTANT.SetPanoramaPictureDetail, true);
                    if (_view == null)
                    {
                        _view = (PanoramaPictureDetailView)ViewComponent;
                    }
                    App.Notifier.SendNotification(CONSTANT.SetPanoramaPictureDetail, (object[])notification.Data);
                    break;
                }
            case CONSTANT.SetPanoramaPictureDetail:
                {
                    var vo = (CommonListItemVO)(((object[])notification.Data)[0]);
                    // Captured before the request, so the reply can tell whether another view has
                    // since come to the top.
                    ViewInfo viewInfo = App.UIMgr.GetTopStackView(); ;
                    App.ProxyMgr.GetProxy<CommonDetailViewProxy>().GetPanoramaPicturePageInfo(vo.url.contents, (detailVo) =>
                    {

                        ViewInfo viewInfoAfterSend = App.UIMgr.GetTopStackView(); ;
 
                        // A matching viewId means the page is still on top, so the landscape data
                        // is stored on it; otherwise that data is dropped.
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
                        
                        // SetContent runs even when the top view changed, but only when data is
                        // present, as it reads detailVo.data right away.
                        if (detailVo.data != null)
                        {
                            _view.SetContent(detailVo);
                        }
                    });

                    break;
                }
        }
    }

    public override List<string> ListNotificationString()
    {
        return new List<string>()
        { 
            CONSTANT.OpenPanoramaPictureDetailView,
            CONSTANT.SetPanoramaPictureDetail,
        };
    }
}
