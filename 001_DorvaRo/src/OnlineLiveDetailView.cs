/*
 * Shows the detail page of a live broadcast and sets its play button by comparing the current time
 * with the broadcast's start and end times. The action opens the view, re-sends the item as a fill
 * notification, requests the live detail and passes the reply and the item URL to SetContent.
 * Before the start the button is disabled. During the broadcast it opens the player with the live
 * URL. After the end it either plays a replay fetched from review_url or stays disabled.
 */
using DorvaRo;
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections.Generic;

public class OnlineLiveDetailView : BaseView
{
    public OnlineLiveDetailView(): base()
    {

    }

    public override void ViewBind()
    {
        RegisterAction(typeof(OnlineLiveDetailViewAction).Name);
    }

    public void SetContent(DetailLivePageVO vo,string url)
    {
        SetLabel(gameObject, "TitleText", vo.data.title);
        // Spaces are removed only from the displayed text; the length check below still uses the
        // original description.
        string desc = vo.data.desc.Replace(" ", string.Empty);
        SetLabel(gameObject, "DetailDescriptionText", UtilsTools.FormatStringByMaxNum(desc, GlobalConstData.MaxTextNum));
        AddTexture("BigDetailIcon", this.gameObject, vo.data.screenshot[0]);
        GameObject playBtn = GetChild("PlayBtn", gameObject);
        // The button is reset to clickable with its default text before the time checks, so an
        // earlier disabled state on the same button is cleared.
        playBtn.GetComponent<BFButton>().Clickable = true;
        Text playBtnText = playBtn.GetComponentInChildren<Text>();
        playBtnText.text = "立即查看直播";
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
                // Title and description go to ClickOnlineMovieDetailMoreBtn, which
                // OnlineMovieDetailViewAction forwards to the description pop-up.
                App.Notifier.SendNotification("ClickOnlineMovieDetailMoreBtn", vo.data.title, vo.data.desc);
            });
        }
        SetBtnClickMethod("PlayBtn", gameObject, () =>
        {
            App.Notifier.SendNotification("OpenPanoramaVideoPlayView", url);
        });
        DebugHelper.Log("vo.data.live_start_time = " + vo.data.live_start_time);
        DebugHelper.Log("UtilsTools.getMillTime() = " + UtilsTools.getMillTime());
        DebugHelper.Log("vo.data.live_end_time = " + vo.data.live_end_time);
        // Times are compared in milliseconds from UtilsTools.getMillTime against the parsed start
        // and end strings. A time between the two leaves the live play binding above in place.
        if (UtilsTools.getMillTime() < long.Parse(vo.data.live_start_time))
        {
            playBtn.GetComponent<BFButton>().Clickable = false;
            playBtnText.text = "等待直播开始";
        }
        else if (UtilsTools.getMillTime() > long.Parse(vo.data.live_end_time))
        {
            if (!string.IsNullOrEmpty(vo.data.review_url))
            {
                VideoViewparam param = new VideoViewparam();
                param.SetReportData(vo.data.review_url, "detail", 0);
                // The replay detail arrives later; until then play keeps the live URL binding,
                // although it already shows the replay text and is clickable.
                App.ProxyMgr.GetProxy<CommonDetailViewProxy>().GetPanoramaDetailMoviePageInfo(vo.data.review_url, (PanoramaDetailMoviePageVO detailVo) =>
                {
                    SetBtnClickMethod("PlayBtn", gameObject, "OpenPanoramaVideoPlayView", detailVo);
                }, param);
                playBtnText.text = "观看直播回放";
                playBtn.GetComponent<BFButton>().Clickable = true;
            }
            else
            {
                playBtn.GetComponent<BFButton>().Clickable = false;
                playBtnText.text = "直播已结束";
            }
        }
    }
}

public class OnlineLiveDetailViewAction : BaseViewAction
{
    private OnlineLiveDetailView _view;

    public OnlineLiveDetailViewAction(): base()
    {

    }

    public override void HandleNotification(NotificationData notification)
    {
        switch (notification.Name)
        {
            case "OpenLiveDetailView":
                CommonListItemVO vo = (CommonListItemVO)((object[])notification.Data)[0];
                //打开资源详情界面
                App.UIMgr.OpenView("OnlineLiveDetailView").SetBindRequestData(vo, "SetLiveDetailViewData");
                if (_view == null)
                {
                    _view = this.ViewComponent as OnlineLiveDetailView;
                }
                App.Notifier.SendNotification("SetLiveDetailViewData", (object[])notification.Data);
                break;
            case "SetLiveDetailViewData":
                CommonListItemVO vo1 = (CommonListItemVO)((object[])notification.Data)[0];
                ViewInfo curViewInfo = App.UIMgr.GetTopStackView();
                // Same flow as the other detail actions: the top view is taken before the request,
                // landscape data is attached only if that view is still on top, and the content is
                // filled whenever the reply has data. The item URL is passed on as the live play
                // URL.
                App.ProxyMgr.GetProxy<CommonDetailViewProxy>().GetDetailLivePageInfo(vo1.url.contents, (DetailLivePageVO detailVo) =>
                {
                    ViewInfo topView = App.UIMgr.GetTopStackView();
                    if (curViewInfo.viewId == topView.viewId)
                    {
                        if (detailVo.data != null && detailVo.data.landscape_url != null)
                        {
                            curViewInfo.SetHorizonalVersionData(int.Parse(detailVo.data.type), -1, detailVo.data.landscape_url.contents);
                        }
                        else
                        {
                            Debug.LogError("url = " + vo1.url.contents + ", vo.data == null || vo.data.landscape_url == null ");
                        }
                    }
                    if (detailVo.data != null)
                    {
                        _view.SetContent(detailVo, vo1.url.contents);
                    }
                });
                break;
        }
    }

    public override List<string> ListNotificationString()
    {
        return new List<string>
        {
            "OpenLiveDetailView",
            "SetLiveDetailViewData",
        };
    }
}
