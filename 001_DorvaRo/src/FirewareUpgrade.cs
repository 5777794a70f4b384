/*
 * Tracks firmware upgrade state and turns native Android callbacks into app notifications. The
 * singleton registers its static handlers with AndroidCallback the first time Instance is read. An
 * update offer either opens the hint view or, while the view manager reports the other popup, is
 * held until WaitFirewareUpgrade reopens it. A finished upgrade closes the dialog, resets the
 * status and checks again.
 */
using static Services;
using UnityEngine;

public class FirewareUpgrade
{
    /// <summary>
    /// These are static, so the state is shared by every caller. Type, mode and the waiting flag
    /// are changed only by the handlers here and by WaitFirewareUpgrade.
    /// </summary>
    public static FirewareType CurrentFirewareType { get; private set; }

    public bool NeedUpgrade { get; set; }

    public static bool IsUpgrading { get { return _isUpgrading; } set { _isUpgrading = value; } }
    private static FirewareUpgradeMode _currentUpgradeMode;
    private static bool _isUpgrading = false;

    public static bool IsWaitingUpgrade { get; private set; }

    public static UpgradeStatus CurrentUpgradeStatus { get; set; }

    private FirewareUpgrade() { }

    private static FirewareUpgrade instance = null;
    public static FirewareUpgrade Instance
    {
        get
        {
            // The handlers are registered only here, on first creation, so no callback reaches
            // this class before Instance has been read.
            if (instance == null)
            {
                instance = new FirewareUpgrade();
                AndroidCallback.Instance.FirewareUpdateCallback = OnFirewareUpdateCallback;
                AndroidCallback.Instance.FirewareUpdateProgressCallback = OnFirewareUpdateProgressCallback;
                AndroidCallback.Instance.HMDUpgradeResultCallback = OnHMDUpgradeResultCallback;
                AndroidCallback.Instance.FirewareVersionCallback = OnFirewareVersionCallback;
                AndroidCallback.Instance.FirewareUploadCompleteCallback = OnFirewareUploadCompleteCallback;
            }
            return instance;
        }
    }

    static void OnFirewareUploadCompleteCallback()
    {
        DebugHelper.Log("fw->OnFirewareUploadCompleteCallback");
        CurrentUpgradeStatus = UpgradeStatus.Uplaoded;
    }

    private static void OnFirewareVersionCallback(int arg1, int arg2)
    {
        Services.FirewareService.SetFirewareVersion(arg1, arg2);
    }

    private static void OnHMDUpgradeResultCallback(bool obj)
    {
        GALVETIXViewManager.Instance.IsPopViewFireware = false;
        // The status stays Upgraded only briefly: it is set, the close notification goes out, then
        // it returns to Null before a new check.
        CurrentUpgradeStatus = UpgradeStatus.Upgraded;
        DebugHelper.Log("fw->OnHMDUpgradeResultCallback:" + obj);
        App.Notifier.SendNotification("ClosePopFirewareUpdateView", obj);
        CurrentUpgradeStatus = UpgradeStatus.Null;
        // If the device is not connected, CheckUpdate returns at once and the status stays Null.
        Instance.CheckUpdate();
    }

    static void OnFirewareUpdateProgressCallback(FirewareType arg1, float arg2)
    {
        App.Notifier.SendNotification("PostFirewareUpdateProgress", arg1, arg2);
    }

    static void OnFirewareUpdateCallback(FirewareType obj, FirewareUpgradeMode mode)
    {
        // In the waiting branch obj and mode are stored. WaitFirewareUpgrade later reopens the
        // hint with the last stored type and mode.
        if (GALVETIXViewManager.Instance.IsPopViewJoystick) //当前是否有手柄升级弹出框，如果有设置为true，等该弹出框进行升级操作
        {
            CurrentFirewareType = obj;
            _currentUpgradeMode = mode;
            IsWaitingUpgrade = true;
        }
        else
        {
            CurrentFirewareType = obj;
            _currentUpgradeMode = mode;
            GALVETIXViewManager.Instance.IsPopViewFireware = true;

            App.Notifier.SendNotification("OpenFirewareUpdateHintView", obj, mode);
        }
    }

    /// <summary>
    /// Reopens the hint with the stored values whether or not an offer is held, clearing
    /// IsWaitingUpgrade first.
    /// </summary>
    public void WaitFirewareUpgrade()
    {
        IsWaitingUpgrade = false;
        App.Notifier.SendNotification("OpenFirewareUpdateHintView", CurrentFirewareType, _currentUpgradeMode);
    }

    public void CheckUpdate()
    {
        // With no connected device, nothing is checked and CurrentUpgradeStatus is left unchanged.
        if (!PublicService.GetGALVETIX5Connect())
        {
            return;
        }

        CurrentUpgradeStatus = UpgradeStatus.Null;
        Services.FirewareService.CheckFirewareUpdate();
    }
}
