// Stand-in for the device's public business class (Java com.velnelor.mj.unity.UnityPublicBusiness): device state kept in public static fields that the host or a test may set.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Android.Device
{
    [JavaClass("com.velnelor.mj.unity.UnityPublicBusiness")]
    public class UnityPublicBusiness
    {
        /// <summary>The environment variable holding the base address of the resource server.</summary>
        public const string ServerUrlVariable = "HORIZON_SERVER_URL";
        public const string DefaultServerUrl = "http://127.0.0.1:8090/";
        public static string NavEnter = "1/nav_index.js";

        /// <summary>The proxy registered by addIAndroidCallback; device events are raised through it (AndroidJavaProxy.Invoke).</summary>
        public static AndroidJavaProxy Callback;

        public static int BatteryLevel = 100;
        public static string BatteryTemperature = "25";
        public static bool AutoBrightnessMode;
        public static int UserBrightness = 128;
        public static int SystemBrightness = 128;
        /// <summary>0 none, 1-3 mobile, 4 wifi.</summary>
        public static int Network = 4;
        public static int WifiLevel = 2;
        public static int StreamVolume = 7;
        public static int StreamMaxVolume = 15;
        public static string AppCacheSize = "0";
        public static string TestFolder = "";
        /// <summary>The page hierarchy handed to the app at start (JSON array).</summary>
        public static string Hierarchy = "[]";
        public static bool OrientationMode = true;
        public static string Language = "zh";
        public static string LanguageFile = "";
        public static bool AntiSwitch;
        public static bool BgSwitch;
        public static bool SurSwitch;
        public static bool AniSwitch;
        public static bool TransSwitch;
        public static bool MaskSwitch;
        public static string GlassesModeKey = "";
        public static bool UsbConnected;
        public static bool Hook = true;
        public static bool Otg;
        public static bool High = true;
        public static int ApkVersionCode = 1;
        public static string ApkVersionName = "1.0";
        public static bool TimeFormat24 = true;
        public static bool JoystickConnected = true;
        /// <summary>Whether the controller is connected; the start proceeds only when true.</summary>
        public static bool ControllerConnected = true;
        public static string ChannelCode = "";
        public static string DeviceID = "";
        public static string OSVersion = "";
        public static int HdTestUpdates;
        public static int ControlMode;
        /// <summary>Each clickToNative request: type, subType, url, title, resID, json.</summary>
        public static readonly List<object[]> NativeClicks = new List<object[]>();

        public UnityPublicBusiness()
        {
        }

        public void addIAndroidCallback(AndroidJavaProxy callback)
        {
            Callback = callback;
        }

        /// <summary>Raises a device event on the registered proxy, if it has a method of that name.</summary>
        public static void Raise(string methodName, params object[] args)
        {
            AndroidJavaProxy callback = Callback;
            if (callback != null && callback.HasMethod(methodName))
            {
                callback.Invoke(methodName, args);
            }
        }

        /// <summary>The server address as JSON {hostname, nav_enter}, from HORIZON_SERVER_URL.</summary>
        public static string horizonServiceUrl()
        {
            string url = Environment.GetEnvironmentVariable(ServerUrlVariable);
            if (string.IsNullOrEmpty(url))
            {
                url = DefaultServerUrl;
            }
            Dictionary<string, string> setting = new Dictionary<string, string>();
            setting["hostname"] = url.TrimEnd('/');
            setting["nav_enter"] = NavEnter;
            return Newtonsoft.Json.JsonConvert.SerializeObject(setting);
        }

        public static int getBatteryLevel() { return BatteryLevel; }
        public static string getBatteryTemperature() { return BatteryTemperature; }
        public static bool isAutoBrightnessMode() { return AutoBrightnessMode; }

        public static bool setAutoBrightnessMode(bool auto)
        {
            AutoBrightnessMode = auto;
            return true;
        }

        public static int getUserBrightnessValue() { return UserBrightness; }

        public static void setUserBrightnessValue(int value)
        {
            UserBrightness = Math.Max(0, Math.Min(255, value));
        }

        public static int getSysBrightnessValue() { return SystemBrightness; }
        public static int getNetwork() { return Network; }
        public static int getWifiLevel() { return WifiLevel; }
        public static int getStreamCurrentVolume() { return StreamVolume; }
        public static int getStreamMaxVolume() { return StreamMaxVolume; }

        public static void setStreamCurrentVolume(int value)
        {
            StreamVolume = Math.Max(0, Math.Min(StreamMaxVolume, value));
        }

        public static void cleanAppCache()
        {
            AppCacheSize = "0";
        }

        public static string getAppCacheSize() { return AppCacheSize; }
        public static string getTestFolder() { return TestFolder; }
        public static string unityHierarchy() { return Hierarchy; }
        public static bool getOrientationMode() { return OrientationMode; }

        public static void setOrientationMode(bool mode)
        {
            OrientationMode = mode;
        }

        public static string getLanguage() { return Language; }
        public static string languageFile() { return LanguageFile; }
        public static bool getAntiSwitch() { return AntiSwitch; }
        public static bool getBgSwitch() { return BgSwitch; }
        public static bool getSurSwitch() { return SurSwitch; }
        public static bool getAniSwitch() { return AniSwitch; }
        public static bool getTransSwitch() { return TransSwitch; }
        public static bool getMaskSwitch() { return MaskSwitch; }
        public static string getGlassesModeKey() { return GlassesModeKey; }

        public static void clickToNative(int type, int subType, string url, string title, string resID, string json)
        {
            NativeClicks.Add(new object[] { type, subType, url, title, resID, json });
        }

        public static bool getUSBConnectState() { return UsbConnected; }
        public static bool getHook() { return Hook; }
        public static bool getOtg() { return Otg; }
        public static bool getHigh() { return High; }
        public static int getAPKVersionCode() { return ApkVersionCode; }
        public static string getAPKVersionName() { return ApkVersionName; }
        public static bool getTimeFormat() { return TimeFormat24; }
        public static bool getJoystickStatus() { return JoystickConnected; }
        public static bool getGALVETIX5Connect() { return ControllerConnected; }
        public static string getChannelCode() { return ChannelCode; }
        public static string getDeviceID() { return DeviceID; }
        public static string getOSVersion() { return OSVersion; }

        public static void updateHdTestResult()
        {
            HdTestUpdates++;
        }

        public static int getControlMode() { return ControlMode; }

        public static void setControlMode(int mode)
        {
            ControlMode = mode;
        }
    }
}
