/*
 * Base for data controllers. It gives each subclass lazy access to the current Android activity.
 */
using Horizon;
using DorvaRo;
using UnityEngine;

namespace DorvaRo
{
public abstract class BaseDataController
{
    private AndroidJavaObject java;
    protected BaseDataController()
    {
        
    }

    public AndroidJavaObject Java
    {
        get
        {
            // Fetched once from UnityPlayer.currentActivity and then cached. This only works on
            // the Android player.
            if (java == null)
            {
                AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
                java = jc.GetStatic<AndroidJavaObject>("currentActivity");
            }
            return java;
        }
    }
}
}
