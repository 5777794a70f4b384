/*
 * Passes firmware and joystick operations to static methods on a Java class through the base
 * class's JavaObject, converting each FirewareType to its int value for the call.
 */
using JsonFx.Json;

public sealed class AndroidFirewareSevice : AndroidServiceBase, IFirewareService
{
    private const string JavaClassName = "com.velnelor.mj.unity.UnityFirewareBusiness";
    public AndroidFirewareSevice() : base("com.velnelor.mj.unity.UnityFirewareBusiness") 
    {
        _mcuVersion = -1;
        _bleVersion = -1;
    }

    public void CheckFirewareUpdate()
    {
        // This only asks Java to run the check and returns nothing to the caller.
        JavaObject.CallStatic("checkFirewareUpdate");
    }

    public bool GetUpgrageProgress(FirewareType type)
    {
        bool updateProgress;
        updateProgress = JavaObject.CallStatic<bool>("getUpgradeProgress", (int)type);
        return updateProgress;
    }

    public void RecordFirewareVersion()
    {
        JavaObject.CallStatic("recordFirewareVersion");
    }

    public void UpdateFireware(bool flag, FirewareType type)
    {
        // flag and the int form of type go to Java unchanged, and nothing is returned, so success
        // or failure is not visible here.
        JavaObject.CallStatic("updateFireware", flag, (int)type);
    }
    
    private int _mcuVersion;
    private int _bleVersion;
    public void SetFirewareVersion(int mcuVersion, int bleVersion)
    {
        _mcuVersion = mcuVersion;
        _bleVersion = bleVersion;
    }

    public int GetFirewareVersion(FirewareType type)
    {
        // The version is fetched from Java on every call.
        return JavaObject.CallStatic<int>("getFirewareVersion", (int)type);
    }

    public string GetJoystickName()
    {
        return JavaObject.CallStatic<string>("getJoystickName");
    }

    public bool GetEnableJoystickReport()
    {
        return JavaObject.CallStatic<bool>("getEnableJoystickReport");
    }

    public void SetEnableJoystickReport(bool flag)
    {
        JavaObject.CallStatic("setEnableJoystickReport", flag);
    }
}
