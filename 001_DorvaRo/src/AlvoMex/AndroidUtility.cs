/*
 * Wraps Unity's Android bridge: Current fetches the current activity from UnityPlayer and returns
 * null off Android, and the other helpers call runOnUiThread or getPackageName on that activity.
 */
using UnityEngine;

namespace AlvoMex{

	public class AndroidUtility
	{
		public static AndroidJavaObject Current()
		{
			if (Application.platform == RuntimePlatform.Android) {
				return new AndroidJavaClass("com.unity3d.player.UnityPlayer").GetStatic<AndroidJavaObject>("currentActivity");
			}
			return null;
		}

		public static void RunOnUIThread(AndroidJavaRunnable r)
		{
			AndroidJavaObject activity = Current();
			activity.Call("runOnUiThread", new object[]{r});
		}

		public static string getPackageName()
		{
			return Current().Call<string>("getPackageName", new object[0]);
		}
	}
}
