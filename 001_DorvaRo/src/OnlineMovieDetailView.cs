/*
 * Shows the detail page of an online movie or series. The action opens the view, re-sends the list
 * item as a fill notification, requests the movie detail and hands the reply to SetContent.
 * SetContent fills the labels and binds play to the first album's maxseq. For a series it builds a
 * numbered episode menu whose entries open the player at the chosen episode; other items show the
 * first video's duration instead. The action also forwards more-info clicks from this page and the
 * live detail page to the description pop-up.
 */
using DorvaRo;
using LitJson;
using UnityEngine;
using System;
using UnityEngine.UI;

public class OnlineMovieDetailView : BaseView
{
    /// <summary>
    /// The episode menu; it is not assigned here, so it must be set before SetContent runs.
    /// </summary>
    public GroupMenuPanel m_setGroup;
    
    /// <summary>
    /// Panel holding the episode list; shown only for a series.
    /// </summary>
    public GameObject rightList; 
    public OnlineMovieDetailView() : base()
    {
    }

    public override void ViewBind()
    {
        base.ViewBind();
        RegisterAction(typeof(OnlineMovieDetailViewAction).Name);
    }

    public override void OnOpen()
    {
        base.OnOpen();
    }

    /// <summary>
    /// Logs the chosen episode index, which arrives boxed and must be an int.
    /// </summary>
    void OnSetChange(object setIndex)
    {
        //set Index
        int setId = (int)setIndex;
        DebugHelper.Log("====== curSet: " + setId);
    }

    public void SetContent(DetailMoviePageVO vo)
    {
        SetLabel(gameObject, "RealTitleText", vo.data.title);
        SetLabel(gameObject, "DetailDescriptionText", UtilsTools.FormatStringByMaxNum(vo.data.description, GlobalConstData.MaxTextNum));
        SetLabel(gameObject, "DirectorText", "导演 : " + vo.data.directors);
        SetLabel(gameObject, "StarringActorText", "主演 : " + vo.data.actors, 88);
        SetLabel(gameObject, "ScoreText", vo.data.score);
        AddTexture("BigDetailIcon", this.gameObject, vo.data.pic);
        GameObject moveInfoBtn = GetChild("MoveInfoBtn", gameObject);
        if (vo.data.description.Length < 88)
        {
            moveInfoBtn.SetActive(false);
        }
        else
        {
            moveInfoBtn.SetActive(true);
            SetBtnClickMethod("MoveInfoBtn", gameObject, () =>
            {
                App.Notifier.SendNotification("ClickOnlineMovieDetailMoreBtn", vo.data.title, vo.data.description);
            });
        }
        // Plays the first album at its maxseq value, which is also stored in dataEx when present;
        // albums must have at least one entry.
        SetBtnClickMethod("DetailPlayBtn", gameObject, () =>
        {
            if(vo.dataEx != null)
            {
                vo.dataEx.mPlaySet = vo.data.albums[0].maxseq;
            }
            App.Notifier.SendNotification("OpenVideoPlayView", vo, vo.data.albums[0].maxseq); //视频播放
        });
        // Cleared before the series check so that a previous item's episodes never remain.
        m_setGroup.Clear();
        string movieType = null;
        // A series needs a non-empty typeid other than 1 and a maxseq above 1. typeid "2" with
        // maxseq 30 builds a menu of 30 entries, while typeid "1" or maxseq 1 takes the movie
        // branch. A non-numeric typeid throws in int.Parse.
        if (!string.IsNullOrEmpty(vo.data.typeid) && (int.Parse(vo.data.typeid) != 1 && vo.data.maxseq > 1))//剧集
        {
            movieType = vo.data.area + " / " + vo.data.year + " / " + vo.data.cate;
            SetLabel(gameObject, "MovieTypeText", movieType);
            rightList.SetActive(true);
            SetLabel(m_setGroup.gameObject, "TitleText", "剧集列表");
            m_setGroup.SetNumericMenu(vo.data.maxseq, (object setIndex) =>
            {
                int setId = (int)setIndex;
                if (vo.dataEx != null)
                {
                    vo.dataEx.mPlaySet = setId;
                }
                // An episode click sends one object array holding the reply and the episode index,
                // whereas the play button sends the reply and maxseq as two separate arguments.
                object data = new object[] { vo, setId };
                App.Notifier.SendNotification("OpenVideoPlayView", data); //视频播放
            });
        }
        else
        {
            // The movie line uses the first video's duration multiplied by 1000, so 5400 becomes
            // 5400000 for the formatter; albums and videos must be non-empty.
            movieType = vo.data.area + " / " + vo.data.year + " / " + UtilsTools.FormatLongToTimeStr(vo.data.albums[0].videos[0].duration * 1000) + " / " + vo.data.cate;
            SetLabel(gameObject, "MovieTypeText", movieType);
            rightList.SetActive(false);
        }
    }
}

public class OnlineMovieDetailViewAction : BaseViewAction
{
    private OnlineMovieDetailView _view;

    public OnlineMovieDetailViewAction() : base()
    {
    }

    public override void HandleNotification(NotificationData notification)
    {
        switch (notification.Name)
        {
            case "OpenOnlineMovieDetailView":
                // Data must be an object array whose first element is the list item.
                CommonListItemVO vo = (CommonListItemVO)((object[])notification.Data)[0];
                //打开资源详情界面
                App.UIMgr.OpenView("OnlineMovieDetailView").SetBindRequestData(vo, "SetOnlineMovieDetailData");
                if (_view == null)
                {
                    _view = this.ViewComponent as OnlineMovieDetailView;
                }
                App.Notifier.SendNotification("SetOnlineMovieDetailData", (object[])notification.Data);
                break;
            case "SetOnlineMovieDetailData":
                CommonListItemVO vo1 = (CommonListItemVO)((object[])notification.Data)[0];

                VideoViewparam param = new VideoViewparam();
                param.SetReportData(vo1.url.contents, "detail", 0);
                // The top view is taken before the request, so landscape data is attached only if
                // this view is still on top when the reply comes. SetContent runs either way when
                // the reply has data.
                ViewInfo curViewInfo = App.UIMgr.GetTopStackView();
                App.ProxyMgr.GetProxy<CommonDetailViewProxy>().GetDetailMoviePageInfo(vo1.url.contents, (DetailMoviePageVO detailVo) =>
                {
                    ViewInfo topView = App.UIMgr.GetTopStackView();
                    if(curViewInfo.viewId == topView.viewId)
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
                        _view.SetContent(detailVo);
                    }
                },param);
                break;
            case "ClickOnlineMovieDetailMoreBtn":
                // Title and summary arrive as the first two array elements and go unchanged to the
                // pop-up.
                string title = (string)((object[])notification.Data)[0];
                string summary = (string)((object[])notification.Data)[1];
                App.Notifier.SendNotification("OpenOnlineDespDetailPopView", title, summary);
                break;
            case "ClickPlayOnlineMovieDetailBtn":
                // Opens the player without any data attached.
                App.Notifier.SendNotification("OpenPanoramaVideoPlayView");
                break;
        }
    }

    public override System.Collections.Generic.List<string> ListNotificationString()
    {
        return new System.Collections.Generic.List<string>
        {
            "OpenOnlineMovieDetailView",
            "ClickOnlineMovieDetailMoreBtn",
            "ClickPlayOnlineMovieDetailBtn",
            "SetOnlineMovieDetailData",
        };
    }
}
