/*
 * Forwards device events into C#: the one instance is handed to Java as the IAndroidCallback
 * object, and Java calls its send* methods. Each send* method checks one public Action field and,
 * if a handler is set, passes the arguments on unchanged, except the firmware update calls, which
 * cast their ints to enums. Handlers run on the thread that made the call. Code that needs an
 * event assigns the matching field, and may do so before or after the Java side holds the proxy.
 */
using System;
using UnityEngine;

/// <summary>
/// The callback interface handed to the device (IAndroidCallback). The device calls its send* methods
/// on its own threads; each hands the raw value to the field that AndroidCallback set.
/// </summary>
public class AndroidProxy : AndroidJavaProxy
{
	/// <summary>
	/// Built when the class is first used; with the constructor private, every caller shares these
	/// fields.
	/// </summary>
	private static AndroidProxy _instance = new AndroidProxy();
	public static AndroidProxy Instance
	{
		get { return _instance; }
	}

	/// <summary>
	/// AndroidJavaProxy routes each Java call to the C# method of the same name, so each send* name
	/// and parameter list must keep matching the interface named here.
	/// </summary>
	private AndroidProxy() : base("com.velnelor.mj.unity.IAndroidCallback")
	{
	}

	/// <summary>
	/// Assigning a field replaces the handler set before it; a null field drops the event with
	/// nothing recorded.
	/// </summary>
	public Action<string> LocalVideoCallback;
	public Action<string> DownloadingCallback;
	public Action<string> DownLoadCompletedCallback;
	public Action<string> DownLoadedCallback;
	public Action<string> FlyCallback;
	public Action<bool> CleanApplicationCacheCallback;
	public Action<string> HistoryCallback;
	public Action<string> LocalVideoThumbnailCallback;
	public Action<int> LocalVideoTypeCallback;
	public Action<int> NetworkCallback;
	public Action<int> BatteryLevelCallback;
	public Action<bool> BatteryTemperatureWarningCallback;
	public Action<int> WifiLevelCallback;
	public Action<bool> TrackerCallback;
	public Action<bool> LightSensorCallback;
	public Action<bool> JoystickStatusCallback;
	public Action<bool> UsbDeviceStateCallback;
	public Action<FirewareType, FirewareUpgradeMode> FirewareUpdateCallback;
	public Action<FirewareType, float> FirewareUpdateProgressCallback;
	public Action<bool> HMDUpgradeResultCallback;
	public Action<int, int> FirewareVersionCallback;
	public Action FirewareUploadCompleteCallback;
	public Action<int> PurchasedCallback;
	public Action<int> PurchaseResultCallback;
	public Action<string> FlyScreenDevicesCallback;
	public Action<string> FlyScreenDeviceRourcesCallback;
	public Action<int> FlyScreenServerPortCallback;
	public Action<int> FlyScreenExceptionCallback;

	public void sendLocalVideoJSONArray(string arg1)
	{
		if (LocalVideoCallback != null)
			LocalVideoCallback(arg1);
	}

	public void sendDownloading(string arg1)
	{
		if (DownloadingCallback != null)
			DownloadingCallback(arg1);
	}

	public void sendDownLoadCompleted(string arg1)
	{
		if (DownLoadCompletedCallback != null)
			DownLoadCompletedCallback(arg1);
	}

	public void sendDownLoaded(string arg1)
	{
		if (DownLoadedCallback != null)
			DownLoadedCallback(arg1);
	}

	/// <summary>
	/// Goes to FlyCallback, not to any FlyScreen* field.
	/// </summary>
	public void sendFlyScreen(string arg1)
	{
		if (FlyCallback != null)
			FlyCallback(arg1);
	}

	public void sendCleanApplicationCache(bool arg1)
	{
		if (CleanApplicationCacheCallback != null)
			CleanApplicationCacheCallback(arg1);
	}

	public void sendHistory(string arg1)
	{
		if (HistoryCallback != null)
			HistoryCallback(arg1);
	}

	public void sendLocalVideoThumbnail(string arg1)
	{
		if (LocalVideoThumbnailCallback != null)
			LocalVideoThumbnailCallback(arg1);
	}

	/// <summary>
	/// The method name and the field name differ: video type results arrive in
	/// LocalVideoTypeCallback.
	/// </summary>
	public void sendGetVideoTypeCompleted(int arg1)
	{
		if (LocalVideoTypeCallback != null)
			LocalVideoTypeCallback(arg1);
	}

	public void sendNetwork(int arg1)
	{
		if (NetworkCallback != null)
			NetworkCallback(arg1);
	}

	public void sendBatteryLevel(int arg1)
	{
		if (BatteryLevelCallback != null)
			BatteryLevelCallback(arg1);
	}

	public void sendBatteryTemperatureWarning(bool arg1)
	{
		if (BatteryTemperatureWarningCallback != null)
			BatteryTemperatureWarningCallback(arg1);
	}

	public void sendWifiLevel(int arg1)
	{
		if (WifiLevelCallback != null)
			WifiLevelCallback(arg1);
	}

	public void sendTracker(bool arg1)
	{
		if (TrackerCallback != null)
			TrackerCallback(arg1);
	}

	public void sendLightSensor(bool arg1)
	{
		if (LightSensorCallback != null)
			LightSensorCallback(arg1);
	}

	public void sendJoystickStatus(bool arg1)
	{
		if (JoystickStatusCallback != null)
			JoystickStatusCallback(arg1);
	}

	public void sendUsbDeviceState(bool arg1)
	{
		if (UsbDeviceStateCallback != null)
			UsbDeviceStateCallback(arg1);
	}

	public void sendFirewareUpdate(int arg1, int arg2)
	{
		// The casts do no range check, so an int with no named member still reaches the handler;
		// for example, arg1 = 99 arrives as (FirewareType)99.
		if (FirewareUpdateCallback != null)
			FirewareUpdateCallback((FirewareType)arg1, (FirewareUpgradeMode)arg2);
	}

	public void sendFirewareUpdateProgress(int arg1, float arg2)
	{
		// Only the type is cast; the progress float passes through unscaled.
		if (FirewareUpdateProgressCallback != null)
			FirewareUpdateProgressCallback((FirewareType)arg1, arg2);
	}

	public void sendHMDUpgradeResult(bool arg1)
	{
		if (HMDUpgradeResultCallback != null)
			HMDUpgradeResultCallback(arg1);
	}

	public void sendFirewareVersion(int arg1, int arg2)
	{
		if (FirewareVersionCallback != null)
			FirewareVersionCallback(arg1, arg2);
	}

	/// <summary>
	/// The one event that carries no value; handlers learn only that it happened.
	/// </summary>
	public void sendFirewareUploadComplete()
	{
		if (FirewareUploadCompleteCallback != null)
			FirewareUploadCompleteCallback();
	}

	public void sendPurchased(int arg1)
	{
		if (PurchasedCallback != null)
			PurchasedCallback(arg1);
	}

	public void sendPurchaseResult(int arg1)
	{
		if (PurchaseResultCallback != null)
			PurchaseResultCallback(arg1);
	}

	public void sendFlyScreenDevices(string arg1)
	{
		if (FlyScreenDevicesCallback != null)
			FlyScreenDevicesCallback(arg1);
	}

	/// <summary>
	/// This name must keep the interface method's spelling, or calls to it will no longer reach
	/// this method.
	/// </summary>
	public void sendFlyScreenDeviceRources(string arg1)
	{
		if (FlyScreenDeviceRourcesCallback != null)
			FlyScreenDeviceRourcesCallback(arg1);
	}

	public void sendFlyScreenServerPort(int arg1)
	{
		if (FlyScreenServerPortCallback != null)
			FlyScreenServerPortCallback(arg1);
	}

	public void sendFlyScreenException(int arg1)
	{
		if (FlyScreenExceptionCallback != null)
			FlyScreenExceptionCallback(arg1);
	}
}
