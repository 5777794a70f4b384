/*
 * Tracks a first-run flag in PlayerPrefs and asks a Java helper to check the native libraries,
 * passing it the current activity.
 */
using UnityEngine;

using AlvoMex;

public class BFLibChecker {

	static string FIRST_RUN = "isFirstRun" + 1000;
	static string[] solist = new string[]{"libbfcore.so",
		"libstxsub.so",
		"libp2p.so",
		"libdownloader.so",
		"libcrypto.so",
		"libffwraper.so",
		"libstxexp.so",
		"libbhdserver.so",
		"libffomx.so",
		"libmediainfo.so",
		"libssl.so",
	};
	static public bool isFirstRun()
	{
		// The key defaults to 1 when absent, so this reports true until saveFirstRun stores 0.
		return PlayerPrefs.GetInt (FIRST_RUN, 1) == 1;
	}

	static public void saveFirstRun()
	{
		PlayerPrefs.SetInt (FIRST_RUN, 0);
	}

	static public void Init_SDK_ENV()
	{
		Debug.LogWarning ("Init_SDK_ENV");

		var bfclient = new AndroidJavaClass("com.storm.smart.play.utils.PlayCheckUtil");
		bfclient.CallStatic("checkLibs", new object[]{AndroidUtility.Current(), null});
	}



}
