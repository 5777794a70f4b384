/*
 * Implements IPublicService by calling methods of one Java class through the lazily created
 * JavaObject from AndroidServiceBase. Most members call a static Java method and return its value,
 * converting int codes to enums or JSON to data arrays where needed. Values treated as fixed for a
 * run (volume maximum, version, channel, device and OS strings, capability flags) are fetched once
 * and cached in fields, each keyed on a sentinel of 0, null or an unset nullable.
 * SendAndroidProxyToAndroid hands AndroidProxy.Instance to Java; that is the object whose callback
 * fields AndroidCallback fills.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

public sealed class AndroidPublicService : AndroidServiceBase, IPublicService
{
    /// <summary>
    /// Passed to the base class, which creates the Java object for this class name on the first
    /// JavaObject access.
    /// </summary>
    private const string JavaClassName = "com.velnelor.mj.unity.UnityPublicBusiness";

    public AndroidPublicService()
        : base(JavaClassName)
    {
        DebugHelper.Log("zl:Create AndroidPublicService object!");
    }
    public int GetBatteryLevel()
    {
        // The first call to any method here triggers creation of the Java object. CallStatic then
        // runs the named static Java method.
        return JavaObject.CallStatic<int>("getBatteryLevel");
    }
    public string GetBatteryTemperature()
    {
        
        return JavaObject.CallStatic<string>("getBatteryTemperature");
    }

    public bool GetBrightnessModeAuto()
    {
        return JavaObject.CallStatic<bool>("isAutoBrightnessMode");
    }

    public int GetBrightnessSystem()
    {
       
        return JavaObject.CallStatic<int>("getSysBrightnessValue");
    }

    public int GetBrightnessUser()
    {
        return JavaObject.CallStatic<int>("getUserBrightnessValue");
    }

    public NetworkType GetNetworkType()
    {
        // Enum.ToObject keeps undefined codes as numeric NetworkType values instead of failing.
        int networkType = JavaObject.CallStatic<int>("getNetwork");
        return (NetworkType)Enum.ToObject(typeof(NetworkType), networkType);
    }

    public bool IsNetWorkReachable()
    {
        // Only NetworkType.None counts as unreachable. Every other value, including undefined
        // codes, returns true.
        if (GetNetworkType() == NetworkType.None)
        {
            return false;
        }
        return true;
    }

    /// <summary>
    /// A value of 0 means "not fetched yet".
    /// </summary>
    private int _maxVolume = 0;
    public int GetVolumeCurrent()
    {
        try
        {
            return JavaObject.CallStatic<int>("getStreamCurrentVolume");
        }
        catch (Exception e)
        {
            throw e;
        }
    }

    public int GetVolumeMax()
    {
        // If Java reports 0, the cache stays unset and the next call asks Java again.
        if (_maxVolume == 0)
        {
            _maxVolume = JavaObject.CallStatic<int>("getStreamMaxVolume");
        }
        return _maxVolume;
    }

    public WifiLevel GetWifiLevelType()
    {
        int wifiLevel = JavaObject.CallStatic<int>("getWifiLevel");
        return (WifiLevel)Enum.ToObject(typeof(WifiLevel), wifiLevel);
    }

    public void SetBrightnessModeAuto(bool flag)
    {
        // The bool that Java returns is discarded.
        JavaObject.CallStatic<bool>("setAutoBrightnessMode", flag);
    }

    public void SetBrightnessUser(int value)
    {
        JavaObject.CallStatic("setUserBrightnessValue", value);
    }

    public void SetVolumeCurrent(int value)
    {
        JavaObject.CallStatic("setStreamCurrentVolume", value);
    }

    public void SendAndroidProxyToAndroid()
    {
        // This uses an instance Call rather than CallStatic, and passes the AndroidProxy.Instance
        // object that AndroidCallback wires to the Java method addIAndroidCallback.
        JavaObject.Call("addIAndroidCallback", AndroidProxy.Instance);
    }

    /// <summary>
    /// 清理应用内存
    /// </summary>
    public void CleanApplicationCache()
    {
        JavaObject.CallStatic("cleanAppCache");
    }

    /// <summary>
    /// 调用Java方法获取应用缓存大小
    /// </summary>
    public string GetApplicationCacheSize()
    {
        return JavaObject.CallStatic<string>("getAppCacheSize");
    }

    public string GetTestFolder()
    {
        return JavaObject.CallStatic<string>("getTestFolder");
    }

    public VerticalVersionData[] GetHierarchy()
    {
        // When the mode is false, this returns null without calling unityHierarchy.
        if (GetOrientationMode() == false)
        {
            return null;
        }
        // The mode is set to false before the JSON is read, so a true mode is consumed by this
        // call.
        SetOrientationMode(false);
        string json = JavaObject.CallStatic<string>("unityHierarchy");
        DebugHelper.Log("zl->GetHierarchy:" + json);
        // Empty JSON gives null rather than an empty array.
        if (string.IsNullOrEmpty(json))
        {
            return null;
        }
        var versionDatas = JsonFx.Json.JsonReader.Deserialize<VerticalVersionData[]>(json);
        return versionDatas;
    }

    /// <summary>
    /// 获取横屏
    /// </summary>
    public bool GetOrientationMode()
    {
        bool b =  JavaObject.CallStatic<bool>("getOrientationMode");
        DebugHelper.Log("zl->GetOrientationMode:" + b);

        return b;
    }

    /// <summary>
    /// 设置横屏
    /// </summary>
    public void SetOrientationMode(bool flag)
    {
        DebugHelper.Log("zl->SetOrientationMode:" + flag);
        JavaObject.CallStatic("setOrientationMode", flag);
    }

    public string GetSystemLanguage()
    {
        return JavaObject.CallStatic<string>("getLanguage");
    }

    public bool GetAnti_aliasing()
    {
        return JavaObject.CallStatic<bool>("getAntiSwitch");
    }

    public bool GetBallMoldBackground()
    {
        return JavaObject.CallStatic<bool>("getBgSwitch");
    }

    public bool GetSurface()
    {
        return JavaObject.CallStatic<bool>("getSurSwitch");
    }

    public string GetGlassesKey()
    {
        return JavaObject.CallStatic<string>("getGlassesModeKey");
    }

    public bool GetTransitionAnimation()
    {
        return JavaObject.CallStatic<bool>("getAniSwitch");
    }

    public bool GetTransparent()
    {
        return JavaObject.CallStatic<bool>("getTransSwitch");
    }

    public bool GetMask()
    {
       return JavaObject.CallStatic<bool>("getMaskSwitch");
    }

    public void UnityToAndroid(int type, int subType, string url, string title, string resID, JumpAdditionalData addtionalData = null)
    {
        string json = null;
        if (addtionalData == null)
        {
            // A null addtionalData is sent as an empty string, so Java always receives a string
            // value here.
            json = string.Empty;
        }
        else
        {
            json = addtionalData.ToJson();
        }
        JavaObject.CallStatic("clickToNative", type, subType, url, title, resID, json);
    }

    public string GetHorizonServiceURL()
    {
        return JavaObject.CallStatic<string>("horizonServiceUrl");
    }

    public bool GetUSBConnectState()
    {
        return JavaObject.CallStatic<bool>("getUSBConnectState");
    }

	/// <summary>
	/// 需要将Android值封装成C#所需要的
	/// </summary>
    public bool GetMobilePerformance()
    {
        // The first answer is cached for this object's lifetime, including false, because HasValue
        // rather than the value itself marks the cache as filled.
        if (_mobilePerformance.HasValue == false)
        {
            _mobilePerformance = JavaObject.CallStatic<bool>("getHook");
        }
        return _mobilePerformance.Value;
    }

    public bool GetOTGAbility()
    {
        if (_OGTAbility.HasValue == false)
        {
            _OGTAbility = JavaObject.CallStatic<bool>("getOtg");
        }
        return _OGTAbility.Value;
    }

    public bool GetHDAbility()
    {
        if (_HDAbility.HasValue == false)
        {
            _HDAbility = JavaObject.CallStatic<bool>("getHigh");
        }
        return _HDAbility.Value;
    }

    /// <summary>
    /// null means Java has not been asked yet.
    /// </summary>
    private bool? _mobilePerformance = null;
    private bool? _OGTAbility = null;
    private bool? _HDAbility = null;

    public int GetAPKVersionCode()
    {
        // If Java reports 0, the result is not cached and is re-fetched on every call.
        if (_versionCode == 0)
        {
            _versionCode = JavaObject.CallStatic<int>("getAPKVersionCode");
        }
        return _versionCode;
    }
    private int _versionCode = 0;
    public string GetLanguageFile()
    {
        return JavaObject.CallStatic<string>("languageFile");
    }

    public void ReportMsg(Dictionary<string, string> dic)
    {
        // The dictionary becomes a JSON string; the other arguments of the event call are fixed
        // literals.
        string json = JsonFx.Json.JsonWriter.Serialize(dic);
        Debug.Log(">report: " + json);
        MojingSDK.Unity_AppSetEvent(json, "UNKNOWN", "UNKNOWN", 0f, "UNKNOWN", 0f);
    }

    public bool GetTimeFormat()
    {
        return JavaObject.CallStatic<bool>("getTimeFormat");
    }

    public bool GetJoystickStatus()
    {
        return JavaObject.CallStatic<bool>("getJoystickStatus");
    }

    public bool GetGALVETIX5Connect()
    {
        return JavaObject.CallStatic<bool>("getGALVETIX5Connect");
    }

    public string GetADDeviceInfo()
    {
        var type = (int)GetNetworkType();
        // The net value is clamped from the NetworkType code: 0 gives "0", 1 gives "1", 5 gives
        // "2", and a negative code passes unchanged. Fields come from cached getters, so the first
        // call may make several Java calls and later calls reuse those values.
        var data = new AdDeviceInfo()
        {
            device = GetDeviceModel(),
            brand = "3",
            net = (type < 2 ? type : 2).ToString(),
            appver = GetAPKVersionName(),
            gid = GetChannelCode(),
            os = "android",
            osver = GetOSVersion(),
            uid = GetDeviceID()
        };
        string json = JsonFx.Json.JsonWriter.Serialize(data);
        return json;
    }

    public string GetChannelCode()
    {
        // A null Java result leaves the cache empty and is re-fetched each call; an empty string
        // is cached.
        if (_channelCode == null)
        {
            _channelCode = JavaObject.CallStatic<string>("getChannelCode");
        }
        return _channelCode;
    }

    private string _channelCode = null;

    public string GetDeviceID()
    {
        if (_deviceID == null)
        {
            _deviceID = JavaObject.CallStatic<string>("getDeviceID");
        }
        return _deviceID;
    }

    private string _deviceID = null;

    public string GetAPKVersionName()
    {
        if (_versionName == null)
        {
            _versionName = JavaObject.CallStatic<string>("getAPKVersionName");
        }
        return _versionName;
    }
    private string _versionName = null;

    public string GetDeviceModel()
    {
        if (_deviceModel == null)
        {
            // Comes from Unity's SystemInfo, not from the Java class.
            _deviceModel = SystemInfo.deviceModel;
        }
        return _deviceModel;
    }
    private string _deviceModel = null;

    public string GetOSVersion()
    {
        if (_OSVersion == null)
        {
            _OSVersion = JavaObject.CallStatic<string>("getOSVersion");
        }
        return _OSVersion;
    }
    private string _OSVersion = null;

    public void UpdateHDTestResult()
    {
        JavaObject.CallStatic("updateHdTestResult");
    }

	public int GetControlMode()
	{					
		return JavaObject.CallStatic<int>("getControlMode");
	}

	public void SetControlMode(int mode)
	{
		JavaObject.CallStatic("setControlMode", mode);
	}
}
