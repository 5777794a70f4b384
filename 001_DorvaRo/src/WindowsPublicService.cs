using UnityEngine;
using System;
using LitJson;
using System.Collections.Generic;
using JsonFx.Json;


#if UNITY_STANDALONE_WIN
public sealed class WindowsPublicService : WindowsServiceBase, IPublicService
{
    private int userBrightness = 100;

    public WindowsPublicService()
    {
    }


    public void CleanApplicationCache()
    {
    }

    /// <summary>
    /// Get the size of application cache.
    /// e.g. 200MB, 30KB
    /// </summary>
    /// <returns>The application cache size.</returns>
    public string GetApplicationCacheSize()
    {
        return "35MB";
    }

    public int GetBatteryLevel()
    {
        return 10;
    }

    /// <summary>
    /// Get device battery temperature;
    /// </summary>
    public string GetBatteryTemperature()
    {
        return "20.0";
    }

    public bool GetBrightnessModeAuto()
    {
        return true;
    }


    public int GetBrightnessSystem()
    {
        return 100;
    }

    public int GetBrightnessUser()
    {
        return userBrightness;
    }

    /// <summary>
    /// 获取网络类型
    /// </summary>
    /// <returns>The network type.</returns>
    public NetworkType GetNetworkType()
    {
        return NetworkType.ForthG;
    }

    /// <summary>
    /// 网络是否可用
    /// </summary>
    /// <returns><c>true</c> if this instance is net work reachable; otherwise, <c>false</c>.</returns>
    public bool IsNetWorkReachable()
    {
        if (GetNetworkType() == NetworkType.None)
            return false;

        return true;
    }

    /// <summary>
    /// Get the current volume.
    /// </summary>
    public int GetVolumeCurrent()
    {
        return 40;
    }

    /// <summary>
    /// Get the MAX volume;
    /// </summary>
    public int GetVolumeMax()
    {
        return 100;
    }

    ///WiFi信号强度，大于-60为好，-60~-70为一般，小于-70为差
    public WifiLevel GetWifiLevelType()
    {
        return WifiLevel.Bad;
    }

    public void SendAndroidProxyToAndroid()
    {
    }

    public void SetBrightnessModeAuto(bool flag)
    {
    }

    public void SetBrightnessUser(int value)
    {
        userBrightness = value;
    }

    /// <summary>
    /// Set the current volume.
    /// </summary>
    public void SetVolumeCurrent(int value)
    {
    }
    public string GetTestFolder()
    {
        return null;
    }

    public VerticalVersionData[] GetHierarchy()
    {
        return null;
    }
    public bool GetOrientationMode()
    {
        return false;
    }

    public void SetOrientationMode(bool flag)
    {
    }

    public string GetSystemLanguage()
    {
        return string.Empty;
    }

    /// <summary>
    /// GetAnti_aliasing
    /// </summary>
    /// <returns></returns>
    public bool GetAnti_aliasing()
    {
        return true;
    }

    /// <summary>
    /// Get球模式拼接背景模式
    /// </summary>
    /// <returns></returns>
    public bool GetBallMoldBackground()
    {
        return true;
    }

    /// <summary>
    /// 获取大小全景，0为大全景，1为小全景
    /// </summary>
    /// <returns></returns>
    public bool GetSurface()
    {
        return true;
    }

    public string GetGlassesKey()
    {
        return "99YF28-83WRZF-WWFP9G-QQCGZZ-44HGZK-C8QH8L";
    }

    public bool GetTransitionAnimation()
    {
        return true;
    }

    public bool GetTransparent()
    {
        return true;
    }

    public bool GetMask()
    {
        return true;
    }

    /// <summary>
    /// Unities to android.
    ///Apk Jump to (来源于Android的跳转)
    /// </summary>
    /// <param name="type">Type. 10 全景视频 20自制视频 30 类目ID 40第三方视频 50 TV类目</param>
    /// <param name="subType">Sub type.;0  为的传url,1 为的播放卡顿传url,2为播放卡顿传resid,4为分享之前的界面传广告数据和resid </param>
    /// <param name="title">Title.</param>
    /// <param name="resID">res I.</param>
    public void UnityToAndroid(int type, int subType, string url, string title, string resID, JumpAdditionalData addtionalData = null)
    {
    }

    /// <summary>
    /// 获取配置服务器的IP及端口 地址
    /// </summary>
    /// <returns>url.</returns>
    public string GetHorizonServiceURL()
    {
        return string.Empty;
    }

    /// <summary>
    /// 获取USB链接状态
    /// </summary>
    /// <returns></returns>
    public bool GetUSBConnectState()
    {
        return false;
    }

    /// <summary>
    /// Gets the mobile performance flag during HD test
    /// </summary>
    /// <returns></returns>
    public bool GetMobilePerformance()
    {
        return true;
    }

    public bool GetOTGAbility()
    {
        return true;
    }

    public bool GetHDAbility()
    {
        return false;
    }

    /// <summary>
    /// 获取APK版本号
    /// </summary>
    public int GetAPKVersionCode()
    {
        return 1;
    }


    /// <summary>
    /// 获取当前系统支持的语言数据文件
    /// </summary>
    public string GetLanguageFile()
    {
        return string.Empty;
    }


    public void ReportMsg(System.Collections.Generic.Dictionary<string, string> dic)
    {
        string value = JsonWriter.Serialize(dic);

        DebugHelper.Log(">report: " + value);
    }

    /// <summary>
    /// 获取设置的时间格式
    /// true为24格式
    /// false为12格式
    /// </summary>
    public bool GetTimeFormat()
    {
        return true;
    }

    /// <summary>
    /// 判断是否有Joystick。
    /// </summary>
    /// <returns><c>true</c>, if joystick status was gotten, <c>false</c> otherwise.</returns>
    public bool GetJoystickStatus()
    {
        return false;
    }

    public bool GetGALVETIX5Connect()
    {
        return false;
    }

    #region 广告插件所需接口
    /// <summary>
    /// 返回广告所需要的设备信息
    /// </summary>
    public string GetADDeviceInfo()
    {
        AdDeviceInfo info = new AdDeviceInfo() 
        {       
            device="MI-ONE Plus",
            brand="3",
            net="1",
            appver="v2.3.6",
            gid="dx02_999551",
            os="android",
            osver="4.2.2",
            uid="860000000000001"        
        };

        string result = JsonWriter.Serialize(info);

        return result;
    }

    /// <summary>
    /// 获取渠道号
    /// </summary>
    public string GetChannelCode()
    {
        return "000";
    }

    /// <summary>
    /// 获取设备ID
    /// </summary>
    /// <returns></returns>
    public string GetDeviceID()
    {
        return "860000000000001";
    }

    /// <summary>
    /// 获取APK版本
    /// </summary>
    public string GetAPKVersionName()
    {
        return "v2.3.6";
    }

    /// <summary>
    /// 获取机型
    /// </summary>
    public string GetDeviceModel()
    {
        return "MI-ONE Plus";
    }

    /// <summary>
    /// 获取操作系统版本
    /// </summary>
    /// <returns></returns>
    public string GetOSVersion()
    {
        return "1.2.2";
    }


    #endregion

    public void UpdateHDTestResult()
    {
    }

    public int GetControlMode()
    {
        return 0;
    }

    public void SetControlMode(int mode)
    {
    }
}
#endif
