/*
 * Turns headset, gamepad and keyboard input into app notifications and callbacks each frame. It
 * also switches between normal and power-saving modes on light-sensor, headset-tracker and pause
 * events from Android. Update reads keys in a fixed order: OK, then the OK-only gate, then menu,
 * back, volume and direction keys. Held keys repeat through InvokeRepeating and stop on release.
 * Power saving lowers brightness, frame rate and time scale and blanks the eye cameras through
 * BFMJVRHeadManager, and RegularPattern undoes it. Removing the headset restores brightness and
 * hands control back to Android through LandscapeToPortrait.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using System;
using System.Collections;
using System.Collections.Generic;
using static Services;
using MojingSample.CrossPlatformInput;

public class GALVETIXInputManager : MonoBehaviour
{
    private PointerEventData pointerEventData;
    /// <summary>
    /// Back-key cooldown in seconds, counted by BackClickCor from Time.deltaTime.
    /// </summary>
    private float _backDuration = 0.3f; //防止频繁点击退出键
    private bool _canClickBackBtn = true;
    /// <summary>
    /// Null until the light sensor first reports true. After that it holds the brightness to return
    /// to.
    /// </summary>
    private int? _userBrightness;//感光传感器用之前的亮度

    private bool _isTracker;//是否安装魔镜

    private bool? _connectGALVETIX5Way;//魔镜手柄是否连接
    /// <summary>
    /// Set by any handled key. While true, Update calls JoystickReport at the end of each frame.
    /// </summary>
    private bool _enableJoystickReport;//触发任俺
    public bool IsTracker
    {
        get { return _isTracker; }
    }
    public bool? ConnectGALVETIX5Way
    {
        get { return _connectGALVETIX5Way; }
        set
        {
            _connectGALVETIX5Way = value;
        }
    }

    /// <summary>
    /// Set to 1 in a frame where Escape is down, so a C press in the very next frame is not taken
    /// as a back press. Reset to 0 by any frame that takes neither the Escape nor the back branch.
    /// </summary>
    private int curEscFrameCount = 0;//esc或者返回键频繁点击

    /// <summary>
    /// Only the setter is public. False makes Update cancel all repeating calls and ignore every
    /// key.
    /// </summary>
    public bool EnableInput { private get; set; }
    /// <summary>
    /// When true, only OK reaches the UI. Every other key is ignored and running repeats are
    /// cancelled each frame.
    /// </summary>
    public bool EnableOnlyInputOK { private get; set; }
    /// <summary>
    /// When true, direction keys send a single OnlyHandle notification on press and on release,
    /// with no repeat, callback or joystick report. Set by ChangeControlMode.
    /// </summary>
    public bool OnlyGameHandle { get; set; }
    public bool EnableBrightness { get; set; }
    Action<object> CloseCallbck;
    public Action LeftCallback;
    public Action RightCallback;
    public Action MenuCallback;
    /// <summary>
    /// Static so other objects can subscribe without an instance. Invoked first in
    /// LandscapeToPortrait.
    /// </summary>
    public static  Action LandscapeToPortraitCallback;
    /// <summary>
    /// Raised with true when power saving starts and false when it ends. This component listens
    /// while enabled.
    /// </summary>
    public static Action<bool> SavePowerCallback;
    /// <summary>
    /// Awake sets _instance, so the FindObjectOfType search only runs for reads made before Awake.
    /// </summary>
    public static GALVETIXInputManager Instance
    {
        get
        {
            if (null == _instance)
            {
                _instance = GameObject.FindObjectOfType<GALVETIXInputManager>();
            }


            return _instance;
        }
    }
    private static GALVETIXInputManager _instance = null;
    void Awake()
    {
        _instance = this;
        EnableInput = true;//默认是输入可操作的
        EnableOnlyInputOK = false;
    }
    void Update()
    {
        #region MojingSDK原始输入处理

        if (EnableInput == false)
        {
            CancelInvoke();

            return;//输入不可用直接返回
        }

        // OK is read even in OK-only mode, because the OK-only gate comes after this block.
        if (CrossPlatformInputManager.GetButtonDown("OK") || CrossPlatformInputManager.GetButtonDown("A") || Input.GetKeyDown(KeyCode.A))
        {

            DebugHelper.Log("zl->OK");
            _enableJoystickReport = true;
            // The click goes to the node under the center cross. With no node or no EventSystem,
            // the press only marks the joystick report.
            if (CenterCross.Instance.CurrentNode != null && EventSystem.current != null)
            {
                // One PointerEventData is kept and reset for each click rather than created anew.
                if (pointerEventData == null)
                {
                    pointerEventData = new PointerEventData(EventSystem.current);
                }
                else
                {
                    pointerEventData.Reset();
                }
                ExecuteEvents.Execute(CenterCross.Instance.CurrentNode.gameObject, pointerEventData, ExecuteEvents.pointerClickHandler);


            }
        }
        //魔镜头盔按键
        if (EnableOnlyInputOK == true)
        {
            CancelInvoke();
            return;
        }



        if (CrossPlatformInputManager.GetButtonUp("MENU") || CrossPlatformInputManager.GetButtonUp("X") || CrossPlatformInputManager.GetButtonUp("Y") || Input.GetKeyUp(KeyCode.M))
        {
            DebugHelper.Log("zl->MENU");
            _enableJoystickReport = true;
            NotifyInputMenuUp();
        }

        //原始头盔返回键

        if (Input.GetKeyDown(KeyCode.Escape))
        {//zl->魔境头盔按键同时也会触发esc事件("C" && KeyCode.Escape)
            // Escape is handled as the headset being removed, not as a back press. Because of the
            // else-if chain, it takes priority over C, B and Backspace in the same frame.
            DebugHelper.Log("zl->KeyCode.Escape : " + Time.frameCount);
            curEscFrameCount = 1;
            OnTrackerCallback(false);
        }
        else if ((curEscFrameCount != 1 && CrossPlatformInputManager.GetButtonDown("C")) || (CrossPlatformInputManager.GetButtonDown("B") || Input.GetKeyDown(KeyCode.Backspace)))
        {
            DebugHelper.Log("zl->GetButtonDown:C : "
                + Time.frameCount);
            _enableJoystickReport = true;
            // Presses within _backDuration of the last accepted one are ignored until BackClickCor
            // opens the gate again.
            if (_canClickBackBtn)
            {
                _canClickBackBtn = false;
                bool isClose = false;
                // isClose is read right after SendNotification returns. Only a reply of true given
                // before then skips the popup and bottom-back handling.
                App.Notifier.SendNotification("InputCDown", null, obj =>
                {
                    isClose = (bool)obj;
                });

                if (isClose == false)
                {
                    // Without that reply, an open popup is closed first. The bottom back button is
                    // notified only when no popup is open.
                    if (App.UIMgr.HasPopupOpen == true)
                    {
                        App.UIMgr.ClosePopup();

                    }
                    else
                    {
                        App.Notifier.SendNotification("CloseBottomBackBtn");
                    }
                }
                StartCoroutine(BackClickCor());

            }


        }
        else
        {
            curEscFrameCount = 0;
        }
        //zl->无线手柄音量键


        if (CrossPlatformInputManager.GetButtonDown("VOLUME_UP") || Input.GetKeyDown(KeyCode.KeypadPlus))
        {
            DebugHelper.Log("zl->VOLUME_UP");
            _enableJoystickReport = true;
            // A delay of 0 and a period of 1 second: InputVolumeUp is sent at once, then once more
            // each second until release.
            InvokeRepeating("NotifyInputVolumeUp", 0f, 1);
        }
        if (CrossPlatformInputManager.GetButtonUp("VOLUME_UP") || Input.GetKeyUp(KeyCode.KeypadPlus))
        {
            _enableJoystickReport = true;
            // Stops only the volume-up repeat. The on-screen volume is refreshed once when the key
            // is let go.
            CancelInvoke("NotifyInputVolumeUp");
            //修改界面上的音量
            App.Notifier.SendNotification("UpdateGALVETIXInputVolume");
        }
        if (CrossPlatformInputManager.GetButtonDown("VOLUME_DOWN") || Input.GetKeyDown(KeyCode.KeypadMinus))
        {

            DebugHelper.Log("zl->GetButtonDown:VOLUME_DOWN");
            _enableJoystickReport = true;
            InvokeRepeating("NotifyInputVolumeDown", 0f, 1);

        }
        if (CrossPlatformInputManager.GetButtonUp("VOLUME_DOWN") || Input.GetKeyUp(KeyCode.KeypadMinus))
        {
            DebugHelper.Log("zl->GetButtonUp:VOLUME_DOWN");
            _enableJoystickReport = true;
            CancelInvoke("NotifyInputVolumeDown");
            //修改界面上的音量
            App.Notifier.SendNotification("UpdateGALVETIXInputVolume");
        }
        if (CrossPlatformInputManager.GetButtonDown("UP") || Input.GetKeyDown(KeyCode.UpArrow))
        {
            if (OnlyGameHandle)
            {
                App.Notifier.SendNotification("OnlyHandleInputUp");
            }
            else
            {
                DebugHelper.Log("zl->GetButtonDown:UP");
                _enableJoystickReport = true;
                InvokeRepeating("NotifyInputUp", 0f, 1);
            }

        }
        if (CrossPlatformInputManager.GetButtonUp("UP") || Input.GetKeyUp(KeyCode.UpArrow))
        {
            if (OnlyGameHandle)
            {
                App.Notifier.SendNotification("OnlyHandleInputUpDown");
            }
            else
            {
                DebugHelper.Log("zl->GetButtonUp:UP");
                _enableJoystickReport = true;
                CancelInvoke("NotifyInputUp");
            }
        }
        if (CrossPlatformInputManager.GetButtonDown("DOWN") || Input.GetKeyDown(KeyCode.DownArrow))
        {
            if (OnlyGameHandle)
            {
                App.Notifier.SendNotification("OnlyHandleInputDown");
            }
            else
            {
                DebugHelper.Log("zl->GetButtonDown:DOWN");
                _enableJoystickReport = true;
                InvokeRepeating("NotifyInputDown", 0f, 1);
            }

        }
        if (CrossPlatformInputManager.GetButtonUp("DOWN") || Input.GetKeyUp(KeyCode.DownArrow))
        {
            if (OnlyGameHandle)
            {
                App.Notifier.SendNotification("OnlyHandleInputDownDown");
            }
            else
            {
                DebugHelper.Log("zl->GetButtonUp:DOWN");
                _enableJoystickReport = true;
                CancelInvoke("NotifyInputDown");
            }
        }
        if (CrossPlatformInputManager.GetButtonDown("LEFT") || Input.GetKeyDown(KeyCode.LeftArrow))
        {
            if (OnlyGameHandle)
            {
                App.Notifier.SendNotification("OnlyHandleInputLeft");
            }
            else
            {
                DebugHelper.Log("zl->LEFT");
                _enableJoystickReport = true;
                // The rock controller moves once per press, while LeftCallback and the InputLeft
                // notification repeat every second as long as the key is held.
                if (DorvaRo.HorizontalRockController.Instance != null) DorvaRo.HorizontalRockController.Instance.ToLeft();
                InvokeRepeating("NotityInputLeft", 0f, 1);
                App.Notifier.SendNotification("InputLeftDown");
            }
        }
        if (CrossPlatformInputManager.GetButtonUp("LEFT") || Input.GetKeyUp(KeyCode.LeftArrow))
        {
            if (OnlyGameHandle)
            {
                App.Notifier.SendNotification("OnlyHandleInputLeftDown");
            }
            else
            {
                _enableJoystickReport = true;
                CancelInvoke("NotityInputLeft");
                App.Notifier.SendNotification("InputLeftUp");
            }

        }
        if (CrossPlatformInputManager.GetButtonDown("RIGHT") || Input.GetKeyDown(KeyCode.RightArrow))
        {
            if (OnlyGameHandle)
            {
                App.Notifier.SendNotification("OnlyHandleInputRight");
            }
            else
            {
                DebugHelper.Log("zl->RIGHT");
                _enableJoystickReport = true;
                if (DorvaRo.HorizontalRockController.Instance != null) DorvaRo.HorizontalRockController.Instance.ToRight();
                InvokeRepeating("NotityInputRight", 0f, 1);
                App.Notifier.SendNotification("InputRightDown");
            }
        }
        if (CrossPlatformInputManager.GetButtonUp("RIGHT") || Input.GetKeyUp(KeyCode.RightArrow))
        {
            if (OnlyGameHandle)
            {
                App.Notifier.SendNotification("OnlyHandleInputRightDown");
            }
            else
            {
                _enableJoystickReport = true;
                CancelInvoke("NotityInputRight");
                App.Notifier.SendNotification("InputRightUp");
            }
        }
        // Checked once per frame after all keys, so several keys in one frame still lead to one
        // report call.
        if (_enableJoystickReport == true)
        {
            JoystickReport();
        }
        #endregion

    }
    void OnEnable()
    {
        // Subscribed here and removed in OnDisable, so a disabled manager receives no Android or
        // power-saving events.
        AndroidCallback.Instance.TrackerCallback += OnTrackerCallback;
        AndroidCallback.Instance.LightSensorCallback += OnLightSensorCallback;
        AndroidCallback.Instance.JoystickStatusCallback += OnJoystickStatusCallback;
        SavePowerCallback += OnSavePowerCallback;
    }

    void OnDisable()
    {
        AndroidCallback.Instance.TrackerCallback -= OnTrackerCallback;
        AndroidCallback.Instance.LightSensorCallback -= OnLightSensorCallback;
        AndroidCallback.Instance.JoystickStatusCallback -= OnJoystickStatusCallback;
        SavePowerCallback -= OnSavePowerCallback;
    }


    /// <summary>
    /// Runs when the headset is removed. It reads the horizontal view data before the views are
    /// closed, then restores full input and the center cross and passes that data to Android.
    /// </summary>
    void LandscapeToPortrait()
    {

        if(LandscapeToPortraitCallback!=null)
        {
            LandscapeToPortraitCallback();
        }
        DebugHelper.Log(">back click,classAllv iews...");

        PublicService.SetOrientationMode(true);
        HorizonalVersionData hData = App.UIMgr.GetHorizonalVersionData();

        App.UIMgr.CloseAllViews();
        App.UIMgr.CloseAllPopups();
        App.UIMgr.HidePersistentView("MainHeadView");


        EnableOnlyInputOK = false;
        EnableInput = true;
        CenterCross.Instance.SetVisible(true);

        if (hData == null)
        {
            DebugHelper.Log("1Services.PublicService.UnityToAndroid(0, 0, \"\", \"\",\"\")");
            // With no horizontal data, Android receives zeros, empty strings and null.
            PublicService.UnityToAndroid(0, 0, string.Empty, string.Empty, string.Empty, null);
        }
        else
        {
            DebugHelper.LogWarning("Services.PublicService.UnityToAndroid : type = "
                + hData.type + ", subType = " + hData.subType + " url = " + hData.url
                + ", title = " + hData.title + ", resId = " + hData.resId);
            if (hData.jaData != null)
            {
                DebugHelper.LogWarning("hData.jaData.resTitle" + hData.jaData.resTitle);
                DebugHelper.LogWarning("hData.jaData.resId" + hData.jaData.resId);
                DebugHelper.LogWarning("hData.jaData.resType" + hData.jaData.resType);
            }
            PublicService.UnityToAndroid(hData.type, hData.subType, hData.url,
                hData.title, hData.resId, hData.jaData);
        }
    }

    /// <summary>
    /// Counts scaled frame time one frame per step. Once about _backDuration seconds have passed,
    /// it allows the next back press.
    /// </summary>
    IEnumerator BackClickCor()
    {
        float time = 0f;
        while (time < _backDuration)
        {
            time += Time.deltaTime;
            yield return 0;
        }
        _canClickBackBtn = true;
    }


    void NotifyInputVolumeUp()
    {
        DebugHelper.Log("zl->GALVETIXInputManager:AddVolume");

        App.Notifier.SendNotification("InputVolumeUp");
    }
    void NotifyInputVolumeDown()
    {
        DebugHelper.Log("zl->GALVETIXInputManager:ReduceVolume");
        App.Notifier.SendNotification("InputVolumeDown");
    }
    void NotifyInputUp()
    {
        App.Notifier.SendNotification("InputUp");
    }
    void NotifyInputDown()
    {
        App.Notifier.SendNotification("InputDown");
    }
    void NotifyInputMenuUp()
    {
        // MenuCallback runs before the InputMenuUp notification. The menu key acts on release,
        // while the other keys act on press.
        if(MenuCallback!=null)
        {
            MenuCallback();
        }
       
        App.Notifier.SendNotification("InputMenuUp");
    }
    void NotityInputLeft()
    {
        if(LeftCallback!=null)
        {
            LeftCallback();
        }
        App.Notifier.SendNotification("InputLeft");
    }
    void NotityInputRight()
    {
        if (RightCallback != null)
        {
            RightCallback();
        }
        App.Notifier.SendNotification("InputRight");
    }

    /// <summary>
    /// Mode 1 moves the main camera from under the head to the head's parent, so head rotation no
    /// longer turns it, and turns game-handle mode on. If that mode is already on, mode 1 does
    /// nothing. Any other mode puts the camera back under the head and always resets both rotations
    /// and the field of view.
    /// </summary>
    public void ChangeControlMode(int mode)
    {
        MojingVRHead head = BFMJVRHeadManager.Instance.BFMJVRHead;
        Debug.LogError("ChangeControlMode[" + mode + "][" + OnlyGameHandle + "][" + EnableOnlyInputOK + "]");
        if (mode == 1)
        {
            if (!OnlyGameHandle)
            {
                head.getMainCamera().transform.SetParent(head.transform.parent);
                head.getMainCamera().transform.rotation = Quaternion.identity;
                OnlyGameHandle = true;
                BFMJVRHandleManager.Instance.ResetFov(true);
                head.transform.rotation = Quaternion.identity;
            }
        }
        else
        {
            head.getMainCamera().transform.SetParent(head.transform);
            OnlyGameHandle = false;
            head.transform.rotation = Quaternion.identity;
            head.getMainCamera().transform.rotation = Quaternion.identity;
            BFMJVRHandleManager.Instance.ResetFov(false);
        }
    }

    private void OnSavePowerCallback(bool obj)
    {

        // Objects listed by the view manager are deactivated when power saving starts (true) and
        // activated again when it ends.
        foreach (GameObject go in GALVETIXViewManager.Instance._hideObjects)
        {
            go.SetActive(!obj);
        }
    }

    private void OnDeviceAttachedCallback( bool obj)
    {        
    }

    /// <summary>
    /// 监听感光传感器状态通知
    /// </summary>
    /// <param name="flag">是否开启</param>
    void OnLightSensorCallback(bool flag)
    {
        DebugHelper.Log("zl->OnLightSensorCallback:" + flag);
        // Input is off while the sensor reports true and back on when it reports false.
        EnableInput = !flag;
        if (flag)
        {
            // Repeating key calls are stopped so nothing keeps firing during power saving.
            CancelInvoke();
            // Brightness is saved before SavePowerPattern sets it to 0.
            _userBrightness = PublicService.GetBrightnessUser();
            SavePowerPattern();
        }
        else
        {
            RegularPattern();//正常模式
            // Brightness ramps up from 0 to the value stored on covering; with none stored (no
            // cover before), the user's brightness is left as it is.
            if (_userBrightness.HasValue) StartCoroutine(FadeBrightness(flag));
        }
    }

    /// <summary>
    /// 监听魔镜状态通知
    /// </summary>
    /// <param name="flag">true已安装</param>
    void OnTrackerCallback(bool flag)
    {
        DebugHelper.Log("zl->OnTrackerCallback:" + flag);
        _isTracker = flag;
        if (flag)
        {
        }
        else
        {
            //取下魔镜回到默认的竖屏
            DebugHelper.Log("zl->FirewareUpgrade.CurrentUpgradeStatus:" + FirewareUpgrade.CurrentUpgradeStatus.ToString());
            // If a firmware upload has finished, removal only moves the status to Upgrading. Mode,
            // brightness and views are left as they are.
            if (FirewareUpgrade.CurrentUpgradeStatus == UpgradeStatus.Uplaoded)
            {
                FirewareUpgrade.CurrentUpgradeStatus = UpgradeStatus.Upgrading;
            }
            else
            {
                _connectGALVETIX5Way = null;//当魔镜取下的时候，重置null,为了制造手柄历史纪录！
                // Power saving is ended before brightness is restored and control passes to
                // Android.
                RegularPattern();
                if (_userBrightness.HasValue)
                {
                    DebugHelper.Log("zl->_userBrightness:" + _userBrightness.Value);
                    // Restores the saved brightness at once, without the fade used on the
                    // light-sensor path.
                    PublicService.SetBrightnessUser(_userBrightness.Value);
                }
                LandscapeToPortrait();
            }
        }
    }

    /// <summary>
    /// 监听魔镜手柄连接状态通知
    /// </summary>
    /// <param name="flag">true如果手柄已连接</param>
    void OnJoystickStatusCallback(bool flag)
    {
        DebugHelper.Log("zl->GALVETIXInoutManager.OnJoystickStatusCallback:" + flag);
        // Only forwards the connection state as the notification argument; nothing is stored here.
        App.Notifier.SendNotification("InputJoystickConnect", flag);
    }

    /// <summary>
    /// 恢复亮度
    /// </summary>
    /// <param name="flag">true亮度递减，反之亮度递增</param>
    private IEnumerator FadeBrightness(bool flag)
    {
        // Changes brightness by 2 per frame. Rising (flag false) starts at 0 and stops at the
        // saved value. With 100 saved it writes 2, 4, … 100, then 102 is clamped to 100, 51 frames
        // in all. Falling (flag true) starts at the saved value, stops at 0 and then enters power
        // saving. Both directions need a saved brightness, which the light-sensor caller checks
        // first.
        int step = 2;
        int brightness = 0;
        bool isChange = true;
        if (flag)
        {
            brightness = _userBrightness.Value;
        }
        while (isChange)
        {
            if (flag == false)
            {
                brightness += step;
                if (_userBrightness != null && brightness > _userBrightness.Value)
                {
                    brightness = _userBrightness.Value;
                    isChange = false;
                }
            }
            else
            {
                brightness -= step;
                if (brightness < 0)
                {
                    brightness = 0;
                    isChange = false;
                }
            }
            PublicService.SetBrightnessUser(brightness);
            yield return 0;
        }
        if (flag == true)
        {
            SavePowerPattern();
        }
    }

    /// <summary>
    /// 恢复亮度场景
    /// </summary>
    private void RegularPattern()
    {
        // Ends power saving: normal target frame rate and time scale, a sensor orientation reset,
        // hidden objects shown again through SavePowerCallback(false), and the saved culling masks
        // restored. Brightness is left to the callers.
        Application.targetFrameRate = DorvaRo.SysDef.TARGET_FPS;
        Time.timeScale = 1f;
        MojingSDK.Unity_ResetSensorOrientation();//手动重置一下 否则恢复后会有漂移

        if (GALVETIXInputManager.SavePowerCallback!=null)
        {
            GALVETIXInputManager.SavePowerCallback(false);

        }
        BFMJVRHeadManager.Instance.CameraCullingMaskDefault();
    }

    /// <summary>
    /// 节能模式场景
    /// </summary>
    private void SavePowerPattern()
    {
        // Starts power saving: hidden objects are deactivated through SavePowerCallback(true),
        // brightness drops to 0 and the cameras draw nothing. The frame rate target becomes 1 and
        // the time scale 0, which stops scaled-time waits such as BackClickCor.
        if (GALVETIXInputManager.SavePowerCallback != null)
        {
            GALVETIXInputManager.SavePowerCallback(true);
        }
        PublicService.SetBrightnessUser(0);
        BFMJVRHeadManager.Instance.CameraCullingMaskNothing();
        Application.targetFrameRate = 1;
        Time.timeScale = 0f;

    }

    /// <summary>
    /// 监听Application状态
    /// </summary>
    /// <param name="flag">true传入后台</param>
    void OnApplicationPause(bool flag)
    {
        // Going to the background stops repeating key calls. Coming back re-reads the joystick
        // status into BFButton.
        if (flag)
        {
            CancelInvoke();
        }
        else
        {
            DorvaRo.BFButton.joystickStatus = PublicService.GetJoystickStatus();
            DebugHelper.Log("zl->BFButton.joystickStatus0:" + DorvaRo.BFButton.joystickStatus);
        }
    }

    private void JoystickReport()
    {
        // Sends at most one report each time the firmware flag is enabled: the flag is cleared
        // right after sending. Nothing is sent while the joystick name is empty.
        if (FirewareService.GetEnableJoystickReport() == false)
        {
            return;
        }
        string joyName = FirewareService.GetJoystickName();

        if (string.IsNullOrEmpty(joyName))
        {
            return;
        }

        Dictionary<string, string> ctrl = new Dictionary<string, string>();
        ctrl.Add("etype", "control");
        ctrl.Add("ctrlname", joyName);
        PublicService.ReportMsg(ctrl);
        FirewareService.SetEnableJoystickReport(false);


    }
}
