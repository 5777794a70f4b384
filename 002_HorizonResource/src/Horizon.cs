using System;

namespace Horizon
{
public delegate void Action();
public delegate void Action<T>(T arg);
public delegate void Action<T1, T2>(T1 arg1, T2 arg2);

// the framework's log, resolved by the bare `Debug` inside namespace Horizon.*
public class Debug
{
    public static void Log(object message) { UnityEngine.Debug.Log(message); }
    public static void LogWarning(object message) { UnityEngine.Debug.LogWarning(message); }
    public static void LogError(object message) { UnityEngine.Debug.LogError(message); }
}

public class HDebug : Debug
{
}

public class Time
{
    // the fixed demo expiry date that ResLoader.GetStorage compares with now
    public static readonly DateTime _tickTimes = new DateTime(2016, 6, 30);
}

public class Util
{
    public static bool isMobilePlatform()
    {
        return UnityEngine.Application.isMobilePlatform;
    }
}
} // namespace Horizon

namespace Horizon.Security
{
// integer preferences kept through the engine's PlayerPrefs
public class SecurePrefs
{
    public static int GetInt(string key, int defaultValue)
    {
        return UnityEngine.PlayerPrefs.GetInt(key, defaultValue);
    }

    public static void SetInt(string key, int value)
    {
        UnityEngine.PlayerPrefs.SetInt(key, value);
        UnityEngine.PlayerPrefs.Save();
    }
}
} // namespace Horizon.Security
