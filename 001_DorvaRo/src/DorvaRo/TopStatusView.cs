/*
 * Shows the status bar: clock, network icon, battery level, signed-in user and the active control
 * mode. On enable it subscribes to the Android callbacks for battery, network type, Wi-Fi level
 * and joystick status, then reads every value once through UpdateStatus. UpdateStatus also starts
 * a clock refresh that repeats every 60 seconds. On disable the subscriptions are removed and the
 * clock refresh is cancelled; pausing the app cancels the clock, and resuming runs UpdateStatus
 * again. Callback values update single parts directly, and values a callback does not carry are
 * read from PublicService.
 */
using System;
using static Services;
using UnityEngine;
using UnityEngine.UI;
using Horizon;

namespace DorvaRo
{
    /// <summary>
    /// 状态栏界面
    /// </summary>
    public class TopStatusView : BaseView
    {
        /// <summary>
        /// States that the network image list is matched against; each NetworkImage entry pairs one
        /// of them with an image.
        /// </summary>
        public enum NetworkState
        {
            None,
            SecondG,
            ThirdG,
            ForthG,
            WifiBest,
            WifiBetter,
            WifiGood,
            WifiBad
        }
        /// <summary>
        /// Modes that the _Modes list is matched against; the joystick status chooses only between
        /// Head and Joystick.
        /// </summary>
        public enum ModeType
        {
            Null,
            Head,
            Hand,
            Joystick
        }
        [SerializeField]
        BFText _timeText;
        /// <summary>
        /// The network image currently shown, so a change can hide the old one and an unchanged
        /// state leaves the display alone.
        /// </summary>
        BFImage _oldNetworkImage;
        [SerializeField]
        Slider _batterySlider;
        [SerializeField]
        NetworkImage[] _networkStateImages;
        [SerializeField]
        Mode[] _Modes;
        /// <summary>
        /// Chooses between the HH:mm and hh:mm clock formats, and is read again from PublicService
        /// on each UpdateStatus.
        /// </summary>
        bool _is24Hour = true;

        void OnEnable()
        {
            base.OnEnable();
            AndroidCallback.Instance.BatteryLevelCallback += OnBatteryLevelCallback;
            AndroidCallback.Instance.NetworkCallback += OnNetworkCallback;
            AndroidCallback.Instance.WifiLevelCallback += OnWifiLevelCallback;
            AndroidCallback.Instance.JoystickStatusCallback += OnJoystickStatusCallback;
            // Runs after the subscriptions so the bar shows current values at once instead of
            // waiting for the first callback.
            UpdateStatus();
        }

        private void OnJoystickStatusCallback(bool obj)
        {
           
            DebugHelper.Log("zl->OnJoystickStatusCallback:" + obj);
            UpdateJoystickStatus(obj);
        }

        private void OnWifiLevelCallback(WifiLevel obj)
        {
            // A Wi-Fi level callback carries no network type, so UpdateNetworkState reads the type
            // from PublicService.
            UpdateNetworkState(null, obj);
        }

        private void OnNetworkCallback(NetworkType obj)
        {
            // The Wi-Fi level is then read from PublicService, but only if the type is Wifi.
            UpdateNetworkState(obj);
            
        }

        private void OnBatteryLevelCallback(int obj)
        {
            // The raw level goes straight into the slider, so the slider's range must match the
            // values the callback sends.
            _batterySlider.value = obj;
        }

        public void Awake()
        {
            DestryPortraitImageConfig();
        }

        /// <summary>
        /// Destroys the portrait's BFRawImageConfig component if it has one; runs on Awake and
        /// again at the start of each UpdateUserInfo.
        /// </summary>
        private void DestryPortraitImageConfig()
        {
            GameObject PortraitGO = GetChild("Portrait");
            BFRawImageConfig config = PortraitGO.GetComponent<BFRawImageConfig>();
            if (config != null)
            {
                GameObject.Destroy(config);
            }
        }
       
        void OnDisable()
        {
            AndroidCallback.Instance.BatteryLevelCallback -= OnBatteryLevelCallback;
            AndroidCallback.Instance.NetworkCallback -= OnNetworkCallback;
            AndroidCallback.Instance.WifiLevelCallback -= OnWifiLevelCallback;
            AndroidCallback.Instance.JoystickStatusCallback -= OnJoystickStatusCallback;
            
            // Stops the InvokeRepeating started in UpdateStatus; without this, enabling the view
            // again would add a second repeating call.
            CancelInvoke("UpdateTime");
        }
        void Start()
        {
            base.Start();

        }

        public override void OnOpen()
        {
            base.OnOpen();
        }
        public override void ViewBind()
        {
            base.ViewBind();
            RegisterAction(typeof(TopStatusViewAction).Name);
        }

        /// <summary>
        /// Called by InvokeRepeating; for example 14:05 shows as "14:05" in 24-hour mode and as
        /// "02:05" otherwise.
        /// </summary>
        void UpdateTime()
        {
            System.DateTime time = System.DateTime.Now;
            string strTime = "00:00";
            if (_is24Hour)
            {
                strTime = time.ToString("HH:mm");
            }
            else
            {
                strTime = time.ToString("hh:mm");
            }
            _timeText.text = strTime;
            DebugHelper.Log("zl->UpdateTime:"+strTime);
        }

        /// <summary>
        /// Both arguments are optional, and a null one is read from PublicService, so a network
        /// callback supplies the type and a Wi-Fi callback supplies the level.
        /// </summary>
        void UpdateNetworkState(NetworkType? type=null,WifiLevel? level=null)
        {
            if (type == null)
            {
                type = PublicService.GetNetworkType();
            }
            
            NetworkState networkState = NetworkState.None;
            if (type == NetworkType.Wifi)
            {
                if (level == null)
                {
                    // The level is needed only for Wi-Fi; any level other than Bad, Good or Better
                    // maps to WifiBest.
                    level = PublicService.GetWifiLevelType();
                }
                if (level == WifiLevel.Bad)
                {
                    networkState = NetworkState.WifiBad;
                }
                else if (level == WifiLevel.Good)
                {
                    networkState = NetworkState.WifiGood;
                }
                else if (level == WifiLevel.Better)
                {
                    networkState = NetworkState.WifiBetter;
                }
                else
                {
                    networkState = NetworkState.WifiBest;
                }
            }
            else if (type == NetworkType.None)
            {
                networkState = NetworkState.None;
            }
            else if (type == NetworkType.SecondG)
            {
                networkState = NetworkState.SecondG;
            }
            else if (type == NetworkType.ThirdG)
            {
                networkState = NetworkState.ThirdG;
            }
            else
            {
                // Any type not matched above is shown as ForthG.
                networkState = NetworkState.ForthG;
            }


            {
                // Shows the first image whose state matches. If that image is already shown,
                // nothing changes; otherwise the old one is hidden first. If no entry matches, the
                // current image stays.
                foreach (var netWorkImg in _networkStateImages)
                {
                    if (netWorkImg._networkState == networkState)
                    {
                        if (_oldNetworkImage != null)
                        {
                            if (netWorkImg._networkImage == _oldNetworkImage)
                            {
                                break;
                            }
                            _oldNetworkImage.gameObject.SetActive(false);
                        }
                        netWorkImg._networkImage.gameObject.SetActive(true);
                        _oldNetworkImage = netWorkImg._networkImage;
                        break;
                    }
                }
            }

        }

        /// <summary>
        /// When signed in, the name is set, the portrait is hidden while offline and otherwise
        /// shown only once AddTexture returns a texture for a non-empty logo URL. When signed out,
        /// the name label shows a fixed text and the portrait is hidden.
        /// </summary>
        void UpdateUserInfo()
        {
            DestryPortraitImageConfig();
            if (UserService.CheckUserLogin())
            {
                var userAccountData = UserService.GetUserAccountData();
                var userInfoGo = GetChild("User");
                SetLabel(userInfoGo, "NickNameText", userAccountData.nickName);
                var PortraitGO = GetChild("Portrait");
                if (!PublicService.IsNetWorkReachable())
                {
                    PortraitGO.SetActive(false);
                }
                else
                {
                    AddTexture(PortraitGO, userAccountData.logoUrl, (txt =>
                    {
                        if (!String.IsNullOrEmpty(userAccountData.logoUrl) && txt != null)
                        {
                            PortraitGO.SetActive(true);
                        }
                        else
                        {
                            PortraitGO.SetActive(false);
                        }
                    }));
                }
            }
            else{
                GameObject go = GetChild("User");
                SetLabel(go, "NickNameText", "未登录");
                var portraitGo = GetChild("Portrait");
                portraitGo.SetActive(false);
            }
        }

        void UpdateBatteryLevel()
        {
            int level = PublicService.GetBatteryLevel();
            _batterySlider.value = level;
        }

        /// <summary>
        /// true selects Joystick and false selects Head; each entry of _Modes is shown only if its
        /// type matches, so only the matching objects stay active.
        /// </summary>
        void UpdateJoystickStatus(bool status)
        {
            ModeType type;
            if (status)
            {
                type = ModeType.Joystick;
            }
            else
            {
                type = ModeType.Head;
            }
            foreach (var value in _Modes)
            {
                if (value._type == type)
                {
                    value._go.SetActive(true);
                    DebugHelper.Log("zl->value._go:" + value._go.name);
                }
                else
                {
                    value._go.SetActive(false);
                }
            }
        }
        /// <summary>
        /// Unity passes true when the app pauses and false when it resumes; resuming reads every
        /// value again and restarts the clock.
        /// </summary>
        void OnApplicationPause(bool status)
        {
            if (status)
            {
                CancelInvoke("UpdateTime");
            }
            else
            {
                UpdateStatus();
            }
        }

        void UpdateStatus()
        {
            // Read before the clock starts so that the immediate first UpdateTime already uses the
            // current format.
            _is24Hour = PublicService.GetTimeFormat();
            // A delay of 0 updates the clock at once, then every 60 seconds.
            InvokeRepeating("UpdateTime", 0, 60);
            UpdateNetworkState();
            UpdateUserInfo();
            UpdateBatteryLevel();
            UpdateJoystickStatus(PublicService.GetJoystickStatus());
        }

        /// <summary>
        /// Inspector pair of a network state and the image shown for it.
        /// </summary>
        [Serializable]
        public class NetworkImage
        {
            public NetworkState _networkState;
            public BFImage _networkImage;
        }
        /// <summary>
        /// Inspector pair of a control mode and the object shown for it.
        /// </summary>
        [Serializable]
        public class Mode
        {
            public GameObject _go;
            public ModeType _type;
        }

    }
}
