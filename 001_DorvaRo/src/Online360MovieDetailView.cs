/*
 * Shows the detail page of an online panorama video. It uses the login state, the price fields and
 * the operation type in the reply to decide whether the page offers a purchase button, a play
 * button, a download button or both. The action class opens the view, requests the detail data and
 * passes the reply to SetContent, which stores it in _vo and fills the labels and image. Paid
 * items go through an asynchronous check or payment whose result arrives on an Android callback
 * event; each handler removes itself and, on success, hides the purchase button and calls
 * PlayAndDownload. Refresh later switches the page to local playback once a download of this
 * resource finishes.
 */
#define VERBOSE
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using DorvaRo;
using LitJson;
using UnityEngine;
using UnityEngine.UI;

public class Online360MovieDetailView : BaseView
{
    /// <summary>
    /// Assigned in SetContent before any branch that reads it; SetPurchaseBtnState and both
    /// purchase callbacks use it, so none of them may run before SetContent.
    /// </summary>
    GameObject purchaseButton;
    /// <summary>
    /// Set true by a confirmed or completed purchase and false when the purchase check reports not
    /// purchased or failed.
    /// </summary>
    private bool _isPurchase = false;
    /// <summary>
    /// The last detail reply given to SetContent; the purchase handlers and Refresh read it, and
    /// Refresh does nothing while it is null.
    /// </summary>
    private PanoramaDetailMoviePageVO _vo;

    public Online360MovieDetailView(): base()
    {
        
    }

    public override void ViewBind()
    {
        base.ViewBind();

        // Registers the paired action class under its type name.
        RegisterAction(typeof(Online360MovieDetailViewAction).Name);
    }

    public void SetContent(PanoramaDetailMoviePageVO vo)
    {
        // Stored first because the purchase callbacks and the price text helpers read _vo rather
        // than the parameter.
        _vo = vo;
        SetLabel(gameObject, "TitleText", vo.data.title);
        // The page shows the description shortened by UtilsTools.FormatStringByMaxNum to the
        // shared limit; the full text goes to the pop-up opened by the more-info button.
        SetLabel(gameObject, "DetailDescriptionText", UtilsTools.FormatStringByMaxNum(vo.data.desc, GlobalConstData.MaxTextNum));
        SetLabel(gameObject, "VideoSpecText", "免费"); 
        // Joins a fixed type label, the duration, the size of the first video attribute and the
        // source with slashes. The duration is multiplied by 1000 before formatting, so "90"
        // becomes 90000. video_attrs must have at least one entry.
        SetLabel(gameObject, "InfoText", "全景视频" +" / "+ UtilsTools.FormatLongToTimeStr(Convert.ToInt64(vo.data.duration) * 1000)+" / "+ vo.data.video_attrs[0].size+" / "+ vo.data.source);
        SetLabel(gameObject, "ScoreText", vo.data.score);
        AddTexture("BigDetailIcon", this.gameObject, vo.data.thumb_pic_url[0]);
        GameObject moveInfoBtn = GetChild("MoveInfoBtn", gameObject);
        // Descriptions shorter than 88 characters hide the more-info button; longer ones bind it
        // to open the title and full description in a pop-up.
        if (vo.data.desc.Length < 88)
        {
            moveInfoBtn.SetActive(false);
        }
        else
        {
            moveInfoBtn.SetActive(true);
            SetBtnClickMethod("MoveInfoBtn", gameObject, () =>
            {
                App.Notifier.SendNotification("OpenOnlineDespDetailPopView", vo.data.title, vo.data.desc);
            });
        }

        purchaseButton = GetChild("PurchaseBtn", gameObject);
        // Free items (payment_type "0") go straight to PlayAndDownload in both branches. Paid
        // items differ: a logged-in user gets a purchase check first, and a guest gets the
        // purchase button at once.
        if (Services.UserService.CheckUserLogin())//用户已经登录
        {
            if (vo.data.payment_type.Equals("0"))//不需要购买
            {
                purchaseButton.SetActive(false);
                PlayAndDownload(vo);
            }
            else
            {
                // Removing before adding keeps a single subscription when SetContent runs again;
                // PurchaseCallBack removes itself when the answer arrives.
                AndroidCallback.Instance.PurchasedCallback -= PurchaseCallBack;
                AndroidCallback.Instance.PurchasedCallback += PurchaseCallBack;
                // type goes through int.Parse, so a non-numeric type throws here; the answer comes
                // back through PurchasedCallback.
                Services.UserService.CheckUserPayed(int.Parse(vo.data.type),vo.data.res_id);//检查购买状态是否已经购买了
            }
        }
        else //用户没有登录
        {
            if (vo.data.payment_type.Equals("0"))//如果不需要购买
            {
                purchaseButton.SetActive(false);
                PlayAndDownload(vo);
            }
            else//需要购买的话其他什么都不绑定
            {
                SetPurchaseBtnState();
            }
        }
    }

    /// <summary>
    /// Handles the answer of CheckUserPayed. Purchased unlocks playback with the stored _vo,
    /// NonPuchased or Failed shows the purchase button, and any other status changes nothing.
    /// </summary>
    private void PurchaseCallBack(PurchasedStatus status)
    {
        // Unsubscribes first so that one check request produces one handled answer.
        AndroidCallback.Instance.PurchasedCallback -= PurchaseCallBack;
        switch (status)
        {
            case PurchasedStatus.Purchased:
                
                _isPurchase = true;
                purchaseButton.SetActive(false);
                PlayAndDownload(_vo);
                break;
            case PurchasedStatus.NonPuchased:
            case PurchasedStatus.Failed:
                _isPurchase = false;
                SetPurchaseBtnState();
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Puts the page in its locked state: the play button is hidden, the purchase button is shown
    /// with the price and bound to the confirmation dialog, and the download button is disabled.
    /// </summary>
    private void SetPurchaseBtnState()
    {
        GameObject playController = GetChild("PlayBtn", gameObject);
        playController.SetActive(false);
        purchaseButton.SetActive(true);
        // The price is the count followed by the currency name. payment_type "1" with
        // payment_count "5" gives "5" plus the first currency name, and an unknown type gives only
        // "5".
        string purchaseText = "{0}" + GetResTypeStr(_vo.data.payment_type);
        purchaseText = string.Format(purchaseText, _vo.data.payment_count);
        SetLabel(purchaseButton, "Text", purchaseText);
        SetBtnClickMethod("PurchaseBtn", gameObject, PurchaseBtnClickCallback);

        GameObject downloadController = GetChild("DownloadController", gameObject);
        BFDownloadButton bfDownloadBtn = downloadController.GetComponent<BFDownloadButton>();
        bfDownloadBtn.SetDisable();
    }

    /// <summary>
    /// Asks the user to confirm the price before paying; the answer goes to PurchaseConfirmHandle.
    /// </summary>
    private void PurchaseBtnClickCallback()
    {
        string purchaseText = "购买该资源需要支付{0}" + GetResTypeStr(_vo.data.payment_type);
        purchaseText = string.Format(purchaseText, _vo.data.payment_count);
        App.UIMgr.ShowConfirmationOkCancel("提示", purchaseText, false, BasePopupView.PopupView_Type.OK_CANCEL, "确认购买", "取消", PurchaseConfirmHandle);
    }

    /// <summary>
    /// Only the OK button acts. A guest gets a warning dialog; a logged-in user starts the payment,
    /// and its result arrives through PurchaseResultCallback.
    /// </summary>
    private void PurchaseConfirmHandle(BasePopupView.CALLBACK_BUTTON type, object obj)
    {
        if (type == BasePopupView.CALLBACK_BUTTON.OK)
        {
            if (!Services.UserService.CheckUserLogin())
            {
                // The warning is shown from a coroutine that waits one frame first.
                StartCoroutine(LoginWarning("请先切换到竖屏模式进行登录"));
            }
            else
            {
                AndroidCallback.Instance.PurchaseResultCallback -= PurchaseResultCallback;
                AndroidCallback.Instance.PurchaseResultCallback += PurchaseResultCallback;
                // type and payment_type must parse as integers and payment_count as a float;
                // otherwise this throws before the payment call is made.
                Services.UserService.Pay(int.Parse(_vo.data.type), _vo.data.res_id, _vo.data.title, int.Parse(_vo.data.payment_type), float.Parse(_vo.data.payment_count));
            }
        }
    }

    /// <summary>
    /// Maps payment type "1" and "2" to their currency names; any other value, "0" included, gives
    /// an empty string.
    /// </summary>
    private string GetResTypeStr(string type)
    {
        string purchaseText = string.Empty;
        switch (type)
        {
            case "1":
                purchaseText = "魔豆";
                break;

            case "2":
                purchaseText = "魔币";
                break;
        }
        return purchaseText;
    }

    private IEnumerator LoginWarning(string content)
    {
        // Yields one frame, so the dialog opens in the next frame rather than during the current
        // callback.
        yield return null;
        App.UIMgr.ShowConfirmationOkCancel("提示", content, false, BasePopupView.PopupView_Type.OK, "确认", string.Empty, null);
    }

    /// <summary>
    /// Handles the result of Pay. Succeed unlocks playback as PurchaseCallBack does. The balance,
    /// already-ordered and failure results each show an OK-only dialog and leave the page locked.
    /// Statuses without a case are ignored.
    /// </summary>
    private void PurchaseResultCallback(PurchaseResultStatus status)
    {
        AndroidCallback.Instance.PurchaseResultCallback -= PurchaseResultCallback;
        switch (status)
        {
            case PurchaseResultStatus.Succeed:
                _isPurchase = true;
                purchaseButton.SetActive(false);
                PlayAndDownload(_vo);
                break;
            case PurchaseResultStatus.MagicBeansInsufficient:
                App.UIMgr.ShowConfirmationOkCancel("提示", "您的魔豆余额不足，购买失败", false, BasePopupView.PopupView_Type.OK, "确认", string.Empty, null);
                break;
            case PurchaseResultStatus.MagicTokensInsufficient:
                App.UIMgr.ShowConfirmationOkCancel("提示", "您的魔币余额不足，购买失败", false, BasePopupView.PopupView_Type.OK, "确认", string.Empty, null);
                break;
            case PurchaseResultStatus.Purchased:
                App.UIMgr.ShowConfirmationOkCancel("提示", "该资源已订购", false, BasePopupView.PopupView_Type.OK, "确认", string.Empty, null);
                break;
            case PurchaseResultStatus.Failed:
                App.UIMgr.ShowConfirmationOkCancel("提示", "购买失败", false, BasePopupView.PopupView_Type.OK, "确认", string.Empty, null);
                break;
        }
    }

    /// <summary>
    /// Sets up the play and download controls according to operation_type: "2" offers download and
    /// local playback only, "3" offers streaming plus download, and any other value offers
    /// streaming alone.
    /// </summary>
    private void PlayAndDownload(PanoramaDetailMoviePageVO vo)
    {
        
        GameObject DownloadController = GetChild("DownloadController", gameObject);
        GameObject playBtn = GetChild("PlayBtn", gameObject);
        BFDownloadButton bfDownloadBtn = DownloadController.GetComponent<BFDownloadButton>();
        // Picks the video attribute with the greatest definition_id by string comparison among the
        // allowed ones; id "7" is excluded unless GetHDAbility is true. With ids "2", "4" and "7"
        // and no HD ability, the candidates are "2" and "4", so the attribute with "4" is chosen.
        // If no candidate remains, Max yields null, First finds no match and throws.
        PanoramaVideoAttrs attrs = vo.data.video_attrs.First(p => p.definition_id.Equals(vo.data.video_attrs.Where(e => Services.PublicService.GetHDAbility() ? true : !e.definition_id.Equals("7")).Select(e => e.definition_id).Max()));//获得最大并且有权限看的资源
        
        if (vo.data.operation_type.Equals("2"))//下载
        {
            bfDownloadBtn.gameObject.SetActive(true);
            playBtn.SetActive(false);
            // The download state is looked up by type, id, title and the chosen URL. Null shows
            // the normal button, Downloading shows the progress state, and Downloaded disables the
            // button and enables play from the local file.
            DownloadStateType status = Services.DownloadService.GetDownloadState(int.Parse(vo.data.type), vo.data.res_id, vo.data.title, attrs.download_url);
            if (status == DownloadStateType.Null)
            {
                bfDownloadBtn.SetNormalType();
            }
            else if (status == DownloadStateType.Downloading)
            {
                bfDownloadBtn.SetDownloadType(vo.data.res_id, true);
            }
            else if (status == DownloadStateType.Downloaded)
            {
                bfDownloadBtn.SetDisable();
                playBtn.SetActive(true);
                // Plays the downloaded file. The path comes from the download service instead of
                // the network URL, and the play data is rebuilt on every click.
                SetBtnClickMethod(playBtn.name, gameObject, () =>
                {
                    LocalVideoVO vo1 = new LocalVideoVO();
                    vo1.mPlayParam.SetReportData(string.Empty, "detail", 0);
                    vo1.mVideoData.name = vo.data.title;
                    vo1.mVideoData.is_panorama = int.Parse(vo.data.is_panorama);
                    vo1.mVideoData.video_dimension = int.Parse(vo.data.video_dimension);
                    vo1.mVideoData.videoPath = Services.DownloadService.GetDownloadedDataURL(int.Parse(vo.data.type), vo.data.res_id, vo.data.title, attrs.download_url);
                    App.Notifier.SendNotification("OpenPanoramaVideoPlayView", vo1, null, 0);
                });
            }
            // The assignment replaces any earlier click handler, so repeated calls leave a single
            // download action. With no network the error view opens and nothing is queued.
            // Otherwise the download data is built from the chosen attribute, with duration 0 and
            // an empty package name, and the button switches to its progress state.
            bfDownloadBtn.normalBtn.onClick = () =>
            {
                if (!Services.PublicService.IsNetWorkReachable())
                {
                    App.Notifier.SendNotification("OpenNetErrorViewAction");
                    return;
                }
                DownloadData data = new DownloadData();
                data.download_url = attrs.download_url;
                data.duration = 0;
                data.icon_url = vo.data.thumb_pic_url[0];
                data.res_id = vo.data.res_id;
                data.size = attrs.size;
                data.title = vo.data.title;
                data.type = int.Parse(vo.data.type);
                data.package_name = string.Empty;
                data.is_panorama = int.Parse(vo.data.is_panorama);
                data.video_dimension = int.Parse(vo.data.video_dimension);
                Services.DownloadService.StartDownload(data);
                bfDownloadBtn.SetDownloadType(vo.data.res_id, false);
            };
        }
        else if (vo.data.operation_type.Equals("3"))//播放和下载
        {
            // The play button first streams the whole detail reply; if the file is already
            // downloaded, it is bound again below to the local path.
            playBtn.SetActive(true);
            SetBtnClickMethod(playBtn.name, gameObject, () =>
            {
                App.Notifier.SendNotification("OpenPanoramaVideoPlayView", vo);
            });
            bfDownloadBtn.gameObject.SetActive(true);
            DownloadStateType status = Services.DownloadService.GetDownloadState(int.Parse(vo.data.type), vo.data.res_id, vo.data.title, attrs.download_url);
            if (status == DownloadStateType.Null)
            {
                bfDownloadBtn.SetNormalType();
            }
            else if (status == DownloadStateType.Downloading)
            {
                bfDownloadBtn.SetDownloadType(vo.data.res_id, true);
            }
            else if (status == DownloadStateType.Downloaded)
            {
                bfDownloadBtn.SetDisable();
                SetBtnClickMethod(playBtn.name, gameObject, () =>
                {
                    LocalVideoVO videoVO = new LocalVideoVO();
                    videoVO.mPlayParam.SetReportData(string.Empty, "detail", 0);
                    videoVO.mVideoData.name = vo.data.title;
                    videoVO.mVideoData.is_panorama = int.Parse(vo.data.is_panorama);
                    videoVO.mVideoData.video_dimension = int.Parse(vo.data.video_dimension);
                    videoVO.mVideoData.videoPath = Services.DownloadService.GetDownloadedDataURL(int.Parse(vo.data.type), vo.data.res_id, vo.data.title, attrs.download_url);
                    App.Notifier.SendNotification("OpenPanoramaVideoPlayView", videoVO, null, 0);
                });
            }
            // Same download action as in the download-only branch.
            bfDownloadBtn.normalBtn.onClick = () =>
            {
                if (!Services.PublicService.IsNetWorkReachable())
                {
                    App.Notifier.SendNotification("OpenNetErrorViewAction");
                    return;
                }
                DownloadData data = new DownloadData();
                data.download_url = attrs.download_url;
                data.duration = 0;
                data.icon_url = vo.data.thumb_pic_url[0];
                data.res_id = vo.data.res_id;
                data.size = attrs.size;
                data.title = vo.data.title;
                data.type = int.Parse(vo.data.type);
                data.package_name = string.Empty;
                data.is_panorama = int.Parse(vo.data.is_panorama);
                data.video_dimension = int.Parse(vo.data.video_dimension);
                Services.DownloadService.StartDownload(data);
                bfDownloadBtn.SetDownloadType(vo.data.res_id, false);
            };
        }
        else//仅播放
        {
            // Play only: the download controller is hidden and play streams the detail reply.
            playBtn.SetActive(true);
            bfDownloadBtn.gameObject.SetActive(false);
            SetBtnClickMethod(playBtn.name, gameObject, () =>
            {
                App.Notifier.SendNotification("OpenPanoramaVideoPlayView", vo);
            });
        }
    }

    /// <summary>
    /// Called after a download finishes. It ignores ids other than the shown resource, comparing
    /// both as strings, then shows play, hides the download controller and binds play to the local
    /// file.
    /// </summary>
    public void Refresh(int id)
    {
        if (_vo == null || _vo.data.res_id.ToString() != id.ToString())
            return;
        GameObject playBtn = GetChild("PlayBtn", gameObject);
        playBtn.SetActive(true);
        GameObject DownloadController = GetChild("DownloadController", gameObject);
        BFDownloadButton bfDownloadBtn = DownloadController.GetComponent<BFDownloadButton>();
        bfDownloadBtn.gameObject.SetActive(false);
        SetBtnClickMethod(playBtn.name, gameObject, () =>
        {
            // The attribute is chosen at click time with the same rule as in PlayAndDownload, so
            // the local path is looked up with the same URL that was downloaded.
            PanoramaVideoAttrs attrs = _vo.data.video_attrs.First(p => p.definition_id.Equals(_vo.data.video_attrs.Where(e => Services.PublicService.GetHDAbility() ? true : !e.definition_id.Equals("7")).Select(e => e.definition_id).Max()));//获得最大并且有权限看的资源
            LocalVideoVO vo1 = new LocalVideoVO();
            vo1.mPlayParam.SetReportData(string.Empty, "detail", 0);
            vo1.mVideoData.name = _vo.data.title;
            vo1.mVideoData.is_panorama = int.Parse(_vo.data.is_panorama);
            vo1.mVideoData.video_dimension = int.Parse(_vo.data.video_dimension);
            vo1.mVideoData.videoPath = Services.DownloadService.GetDownloadedDataURL(int.Parse(_vo.data.type), _vo.data.res_id, _vo.data.title, attrs.download_url);
            App.Notifier.SendNotification("OpenPanoramaVideoPlayView", vo1, null, 0);
        });
    }
}

/// <summary>
/// Routes the notifications that open and fill the panorama detail page, and those that report
/// finished downloads, to the view.
/// </summary>
public class Online360MovieDetailViewAction : BaseViewAction
{
    /// <summary>
    /// Cached on the first open notification; SetContent and Refresh are reached through it.
    /// </summary>
    private Online360MovieDetailView _view;

    public Online360MovieDetailViewAction(): base()
    {

    }

    public override void HandleNotification(NotificationData notification)
    {
        switch (notification.Name)
        {
            case "OpenOnline360MovieDetailView":
                // Data must be an object array whose first element is the list item; any other
                // shape throws on the cast.
                CommonListItemVO vo = (CommonListItemVO)((object[])notification.Data)[0];
                //打开资源详情界面
                UnityEngine.Debug.LogError("url0 = ");
                // Opens the view and records the item together with the fill notification's name.
                // The same data is then sent on as that notification to start the request.
                App.UIMgr.OpenView("Online360MovieDetailView").SetBindRequestData(vo, "SetOnline360MovieDetailViewData");
                if (_view == null)
                {
                    _view = this.ViewComponent as Online360MovieDetailView;
                }
                App.Notifier.SendNotification("SetOnline360MovieDetailViewData", (object[])notification.Data);
                break;
            case "SetOnline360MovieDetailViewData":
                CommonListItemVO vo1 = (CommonListItemVO)((object[])notification.Data)[0];
                VideoViewparam param = new VideoViewparam();
                param.SetReportData(vo1.url.contents, "detail", 0);
                ViewInfo curViewInfo = App.UIMgr.GetTopStackView();
                // The top view is taken before the request so the reply can tell whether the user
                // has left the page; a null top view drops the reply.
                App.ProxyMgr.GetProxy<CommonDetailViewProxy>().GetPanoramaDetailMoviePageInfo(vo1.url.contents, (PanoramaDetailMoviePageVO detailVo) =>
                {
                    ViewInfo topView = App.UIMgr.GetTopStackView();
                    if (topView == null)
                        return;
                    // Landscape data is attached only while this view is still on top. SetContent
                    // below runs in either case when the reply has data.
                    if (curViewInfo.viewId == topView.viewId)
                    {
                        if (detailVo.data != null && detailVo.data.landscape_url != null)
                        {
                            curViewInfo.SetHorizonalVersionData(int.Parse(detailVo.data.type), -1, detailVo.data.landscape_url.contents);
                        }
                        else
                        {
                            UnityEngine.Debug.LogError("url = " + vo1.url.contents + ", vo.data == null || vo.data.landscape_url == null ");
                        }
                    }
                    if (detailVo.data != null)
                    {
                        _view.SetContent(detailVo);
                    }
                }, param);
                
                break;
            case "ClickOnline360MovieDetailMoreBtn":
                App.Notifier.SendNotification("OpenOnlineDespDetailPopView", "GlobalUIVariables.OpenOnlineDespDetailPopView", @"360+++++++++++++++++++++++++++++++++++++++++++++");
                break;
            case "ClickPlayOnline360MovieDetailBtn":
                break;
            case "RefreshDownloadBtn":
                // Data holds the resource type and id as boxed ints; only type 4 refreshes, and
                // only once a view has been cached.
                int type = (int)((object[])notification.Data)[0];
                int id = (int)((object[])notification.Data)[1];
                if (type == 4 && _view != null)
                {
                    _view.Refresh(id);
                }
                 
                break;
        }
    }

    /// <summary>
    /// Every name handled in HandleNotification above appears in this list.
    /// </summary>
    public override List<string> ListNotificationString()
    {
        return new List<string>
        {
            "OpenOnline360MovieDetailView",
            "ClickOnline360MovieDetailMoreBtn",
            "ClickPlayOnline360MovieDetailBtn",
            "SetOnline360MovieDetailViewData",
            "RefreshDownloadBtn",
        };
    }
}
