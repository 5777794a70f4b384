/*
 * Drives firmware upgrade prompts and a progress popup. On OpenFirewareUpdateHintView, when no
 * player view is showing, the action shows a confirm dialog whose text and buttons depend on
 * firmware type and forced or unforced mode. OK asks FirewareService to upgrade and turns input
 * off. PostFirewareUpdateProgress opens the progress popup if needed, starts a half-second poll of
 * the service, and writes each reported value; reaching 1.0 sets the status to Uplaoded and stops
 * the poll. ClosePopFirewareUpdateView turns input back on, closes the popup and, on failure,
 * shows a notice that accepts only OK. FirewareUpgrade.CurrentUpgradeStatus is shared state that
 * is set here as the upload starts and ends.
 */
using System.Collections.Generic;
using Horizon;
using UnityEngine;
using UnityEngine.UI;

/*

    PopFirewareUpdateViewAction

    PopFirewareUpdateView

*/

public class PopFirewareUpdateView : BaseView
{
    public PopFirewareUpdateView() { }

    /// <summary>
    /// Found in Start; UpdateProgress calls Start first, so the field is set before it is used.
    /// </summary>
    private Text _ProgressText;

    public override void ViewBind()
    {
        base.ViewBind();
        RegisterAction(typeof(PopFirewareUpdateViewAction).Name);
    }
    private bool isStart = false;
    /// <summary>
    /// base.Start runs on every call, but ProgressText is looked up only once, although both Unity
    /// and UpdateProgress call this.
    /// </summary>
    private void Start()
    {
        base.Start();
        if (isStart)
        {
            return;
        }
        isStart = true;

        _ProgressText = Horizon.Util.GetObjectExactMatch(gameObject, "ProgressText").GetComponent<Text>();
    }
    private void Update()
    {
    }
    void OnDisable()
    {
        // Stops the repeating poll whenever the popup is disabled, so no query runs while it is
        // hidden.
        CancelInvoke();
    }
    public void UpdateProgress(float progress)
    {
        Start();
        // Progress is a fraction: 0.456 shows " 46%", and 1.0 shows " 100%".
        _ProgressText.text =string.Format(" {0:f0}%",progress*100);
        DebugHelper.Log("hx->UpdateProgress:" + _ProgressText.text);
        // Approximately allows for float rounding, so a value within float tolerance of 1.0 still
        // ends the upload.
        if (Mathf.Approximately(progress, 1.0f))
        {
            FirewareUpgrade.CurrentUpgradeStatus = UpgradeStatus.Uplaoded;
            CancelInvoke();
        }
    }

    /// <summary>
    /// InvokeRepeating calls this every 0.5 seconds; each call asks FirewareService for the
    /// progress of the current firmware type.
    /// </summary>
    private void GetProgressFromAndroid()
    {
        DebugHelper.Log("hx->GetProgressFromAndroid");
        if (!Services.FirewareService.GetUpgrageProgress(FirewareUpgrade.CurrentFirewareType))
        {
        }
    }

    public void StartGettingProgress()
    {
        // The IsInvoking guard keeps repeated progress posts from stacking polls. The first call
        // sets Uploading, polls at once, and then polls every 0.5 seconds.
        if (IsInvoking("GetProgressFromAndroid") == false)
        {
            FirewareUpgrade.CurrentUpgradeStatus = UpgradeStatus.Uploading;

            InvokeRepeating("GetProgressFromAndroid", 0, 0.5f);
        }
    }
}


public class PopFirewareUpdateViewAction : BaseViewAction
{
    /// <summary>
    /// Four hints: MCU and BLE each have a forced text for an OK-only dialog and an unforced
    /// question for an OK and Cancel dialog.
    /// </summary>
    private const string _mcuForceUpgradeHint = "检测到新的魔镜固件版本（传感器设备）立即升级";
    private const string _bleForceUpgradeHint = "检测到新的魔镜固件版本（输入设备）立即升级";
    private const string _mcuUnforceUpgradeHint = "检测到新的魔镜固件版本（传感器设备）是否升级？";
    private const string _bleUnforceUpgradeHint = "检测到新的魔镜固件版本（输入设备）是否升级？";

    private PopFirewareUpdateView _view;

    /// <summary>
    /// While any of these views is showing, upgrade offers are dropped.
    /// </summary>
    private string[] _filterViews = { "PicturePlayView", "VideoPlayView", "PanoramaVideoPlayView" };
    
    public PopFirewareUpdateViewAction() { }

    public override void HandleNotification(NotificationData notification)
    {
        // _view is looked up on every notification until ViewComponent returns one.
        if (_view == null)
        {
            _view = (PopFirewareUpdateView)ViewComponent;
        }
        switch (notification.Name)
        {
            case CONSTANT.OpenPopFirewareUpdateView:
                // Opening is skipped when the popup is already in the scene, so repeated posts do
                // not stack popups.
                if (App.UIMgr.GetInScenePopup("PopFirewareUpdateView") == null)
                {
                    App.UIMgr.OpenPopup("PopFirewareUpdateView");
                }
                break;
            case CONSTANT.ClosePopFirewareUpdateView:
                {
                    // Undoes the EnableInput false that OK set when it started the upgrade.
                    GALVETIXInputManager.Instance.EnableInput = true;
                    // Data[0] holds the result as a boxed bool.
                    bool success = (bool)((object[])notification.Data)[0];
                    App.UIMgr.ClosePopup();
                    if (!success)
                    {
                        // Only OK input is allowed until the failure notice is dismissed; its
                        // callback clears the flag.
                        GALVETIXInputManager.Instance.EnableOnlyInputOK = true;
                        App.UIMgr.ShowConfirmationOkCancel(string.Empty, "升级失败，固件已自动恢复到之前版本！", false, BasePopupView.PopupView_Type.OK, "确定", string.Empty, (type, obj) => { GALVETIXInputManager.Instance.EnableOnlyInputOK = false; }, -80f);
                    }
                }
                break;
            case CONSTANT.FirewareUpgradeResultHintView:
                {
                    GALVETIXInputManager.Instance.EnableOnlyInputOK = true;
                    // The same failure notice as after a failed close, but no popup is closed.
                    App.UIMgr.ShowConfirmationOkCancel(string.Empty, "升级失败，固件已自动恢复到之前版本！", false, BasePopupView.PopupView_Type.OK, "确定", string.Empty, (type, obj) => { GALVETIXInputManager.Instance.EnableOnlyInputOK = false; }, -80f);
                }
                break;
            case CONSTANT.OpenFirewareUpdateHintView:
                {
                    if (GetUpgradeCondition() == false)
                    {
                        return;
                    }
                    // Data holds the firmware type and the mode as boxed ints.
                    FirewareType firewareType = (FirewareType)(int)((object[])notification.Data)[0];
                    FirewareUpgradeMode mode = (FirewareUpgradeMode)(int)((object[])notification.Data)[1];
                    var popType = BasePopupView.PopupView_Type.OK_CANCEL;
                    string hint = string.Empty;
                    // Example: BLE with Forced gives _bleForceUpgradeHint and an OK-only dialog.
                    // Any other type or mode leaves the hint empty and the dialog as OK_CANCEL.
                    switch (firewareType)
                    {
                        case FirewareType.MCU:
                            if (mode == FirewareUpgradeMode.Forced)
                            {
                                hint = _mcuForceUpgradeHint;
                                popType = BasePopupView.PopupView_Type.OK;
                            }
                            else if (mode == FirewareUpgradeMode.Unforced)
                            {
                                hint = _mcuUnforceUpgradeHint;
                                popType = BasePopupView.PopupView_Type.OK_CANCEL;
                            }
                            break;
                        case FirewareType.BLE:
                            if (mode == FirewareUpgradeMode.Forced)
                            {
                                hint = _bleForceUpgradeHint;
                                popType = BasePopupView.PopupView_Type.OK;
                            }
                            else if (mode == FirewareUpgradeMode.Unforced)
                            {
                                hint = _bleUnforceUpgradeHint;
                                popType = BasePopupView.PopupView_Type.OK_CANCEL;
                            }
                            break;
                    }
                    DebugHelper.Log("hx->ShowConfirmationOkCancel");
                    // Limits input to OK while the dialog is up; both button handlers clear the
                    // flag.
                    GALVETIXInputManager.Instance.EnableOnlyInputOK = true;
                    App.UIMgr.ShowConfirmationOkCancel(string.Empty, hint, false, popType, "确定", string.Empty,
                        (BasePopupView.CALLBACK_BUTTON type, object obj) =>
                        {
                            switch (type)
                            {
                                case BasePopupView.CALLBACK_BUTTON.OK:
                                    {
                                         Services.FirewareService.UpdateFireware(true, firewareType:firewareType);
                                         // Input stays off through the upgrade until
                                         // ClosePopFirewareUpdateView turns it back on.
                                         GALVETIXInputManager.Instance.EnableInput = false;
                                        GALVETIXInputManager.Instance.EnableOnlyInputOK = false;

                                    }
                                    break;
                                case BasePopupView.CALLBACK_BUTTON.CANCEL:
                                    {
                                        // Cancel records the version so the same offer is handled
                                        // as already seen, and gives back the whole input.
                                        Services.FirewareService.RecordFirewareVersion();
                                        GALVETIXInputManager.Instance.EnableOnlyInputOK = false;
                                    }
                                    break;
                                default:
                                    break;
                            }
                        }
                        , -80f);
                }
                break;
            case CONSTANT.PostFirewareUpdateProgress:
                {
                    // Only the first post opens the popup and starts polling. _view is fetched
                    // again here because it can be null until the popup opens.
                    if (App.UIMgr.GetInScenePopup("PopFirewareUpdateView") == null)
                    {
                        App.UIMgr.OpenPopup("PopFirewareUpdateView");
                        if (_view == null)
                        {
                            DebugHelper.Log("hx->PostFirewareUpdateProgress:_view");
                            _view = (PopFirewareUpdateView)ViewComponent;
                        }
                        if (_view != null)
                        {
                            _view.StartGettingProgress();
                        }
                        else
                        {
                            DebugHelper.LogError("hx->PostFirewareUpdateProgress:_view == null");
                        }
                    }
                    // Progress is the second element, a boxed float from 0 to 1.
                    float progress = (float)((object[])notification.Data)[1];
                    DebugHelper.Log("hx->PostFirewareUpdateProgress:" + progress);
                    if (_view != null)
                    {
                        _view.UpdateProgress(progress);
                    }
                    else
                    {
                        DebugHelper.LogError("hx->PostFirewareUpdateProgress:_view == null");
                    }
                }
                break;
        }
    }

    public override List<string> ListNotificationString()
    {
        return new List<string>()
        {
            CONSTANT.OpenPopFirewareUpdateView,
            CONSTANT.ClosePopFirewareUpdateView,
            CONSTANT.OpenFirewareUpdateHintView,
            CONSTANT.PostFirewareUpdateProgress,
            CONSTANT.FirewareUpgradeResultHintView,
        };  
    }

    /// <summary>
    /// 获取固件升级条件
    /// </summary>
    /// <returns></returns>
    private bool GetUpgradeCondition()
    {
        // Returns false as soon as one filtered view is showing, and true only when none is.
        for (int i = 0; i < _filterViews.Length; i++)
        {
            if (App.UIMgr.IsViewShow(_filterViews[i]) == true)
            {
                return false;
            }
        }

        return true;
    }
}
