// Stand-in for the device's Unity player activity (Java com.unity3d.player.UnityPlayer and its current activity).
using UnityEngine;

namespace Android.Device
{
    [JavaClass("com.unity3d.player.UnityPlayer")]
    public class UnityPlayer
    {
        public static Activity currentActivity = new Activity();
    }

    [JavaClass("com.unity3d.player.UnityPlayerActivity")]
    public class Activity
    {
        /// <summary>The application's package name; the host may set it.</summary>
        public static string PackageName = "com.example.app";

        /// <summary>The device has one thread here, so the runnable runs at once.</summary>
        public void runOnUiThread(AndroidJavaRunnable runnable)
        {
            if (runnable != null)
            {
                runnable();
            }
        }

        public string getPackageName()
        {
            return PackageName;
        }
    }
}
