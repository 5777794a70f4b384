/*
 * Declares the contracts of the device services. IService is an empty base; IServicePlatform
 * builds one service through RegisterSevice, and the sub-interfaces group device state and
 * settings, user account and payment, downloads, play history, local files and fly-screen casting,
 * installed games, and firmware. Methods returning void, such as GetDownloadInfo, ReadAllHistory
 * or GetVideoData, hand nothing back through these interfaces, so their results do not arrive
 * here.
 */
using System.Collections.Generic;

/// <summary>
/// A device service; each is built by its platform factory (IServicePlatform) and reached through Services.
/// </summary>
public interface IService
{
}

public interface IServicePlatform
{
	/// <summary>
	/// The only factory method; it returns the base IService, so a caller casts to the
	/// sub-interface it needs.
	/// </summary>
	IService RegisterSevice();
}

public interface IPublicService : IService
{
	int GetBatteryLevel();
	string GetBatteryTemperature();
	bool GetBrightnessModeAuto();
	int GetBrightnessSystem();
	int GetBrightnessUser();
	NetworkType GetNetworkType();
	bool IsNetWorkReachable();
	int GetVolumeCurrent();
	int GetVolumeMax();
	WifiLevel GetWifiLevelType();
	void SetBrightnessModeAuto(bool flag);
	void SetBrightnessUser(int value);
	void SetVolumeCurrent(int value);
	void SendAndroidProxyToAndroid();
	void CleanApplicationCache();
	string GetApplicationCacheSize();
	string GetTestFolder();
	VerticalVersionData[] GetHierarchy();
	bool GetOrientationMode();
	void SetOrientationMode(bool flag);
	string GetSystemLanguage();
	bool GetAnti_aliasing();
	bool GetBallMoldBackground();
	bool GetSurface();
	string GetGlassesKey();
	bool GetTransitionAnimation();
	bool GetTransparent();
	bool GetMask();
	/// <summary>
	/// addtionalData defaults to null; when given, its ToJson gives the jump extras as JSON.
	/// </summary>
	void UnityToAndroid(int type, int subType, string url, string title, string resID, JumpAdditionalData addtionalData = null);
	string GetHorizonServiceURL();
	bool GetUSBConnectState();
	bool GetMobilePerformance();
	bool GetOTGAbility();
	bool GetHDAbility();
	int GetAPKVersionCode();
	string GetLanguageFile();
	void ReportMsg(Dictionary<string, string> dic);
	bool GetTimeFormat();
	bool GetJoystickStatus();
	bool GetGALVETIX5Connect();
	string GetADDeviceInfo();
	string GetChannelCode();
	string GetDeviceID();
	string GetAPKVersionName();
	string GetDeviceModel();
	string GetOSVersion();
	void UpdateHDTestResult();
	int GetControlMode();
	void SetControlMode(int mode);
}

public interface IUserService : IService
{
	bool CheckUserLogin();
	void CheckUserPayed(int type,string id);
	UserAccountData GetUserAccountData();
	/// <summary>
	/// paymentCount is a float, while the resource is named by an int type and a string id.
	/// </summary>
	void Pay(int resourceType, string resourceID, string resourceTitle, int paymentType, float paymentCount);
}

public interface IDownloadService : IService
{
	void DeleteDownload(DownloadData data);
	string GetDownloadedDataURL(int type, string id, string title, string downloadURL);
	string GetDownloadFolderPath(int resType);
	void GetDownloadInfo();
	/// <summary>
	/// Same four identifying values as GetDownloadedDataURL; the answer is a DownloadStateType,
	/// with 1 meaning not downloaded.
	/// </summary>
	DownloadStateType GetDownloadState(int type, string id, string title, string downloadURL);
	void PauseDownload(DownloadData data);
	void StartDownload(DownloadData data);
	/// <summary>
	/// Answers with GameDownloadStateType, from 0 (not downloaded) to 5 (Play).
	/// </summary>
	GameDownloadStateType GetGameDownloadState(int resType, string resTitle, string downloadURL, string packageName, int versionCode);
}

public interface IHistoryService : IService
{
	/// <summary>
	/// type is HistoryDataType, whose value matches HistoryData.type: 0 local, 1 online.
	/// </summary>
	void ReadAllHistory(HistoryDataType type);
	void ReadAllLocalHistory();
	void ReadAllOnlineHistory();
	HistoryData ReadHistory(string value, HistoryDataType type);
	void ReadHistoryByPage(int page,int count);
	HistoryData ReadLocalHistoryByName(string videoName);
	HistoryData ReadOnlineHistoryById(string videoID);
	void WriteHistory(HistoryData data);
	void WriteLocalHistory(HistoryData data);
	void WriteOnlineHistroy(HistoryData data);
}

public interface ILocalService : IService
{
	bool DeleteFile(string path);
	void GetVideoData();
	void GetVideoType(string videoPath);
	void GetFlyScreenData();
	void GetFlyScreenType(string videoPath);
	void GetFlyScreenForward(string url);
	void GetFlyScreenBack();
	void InitFlyScreen();
	void FreshDevices();
	void GetDeviceResources(string id,bool flag);
	void CheckSokect(string ip);
	bool GetFlyScreenCurrent();
	string GetDeviceURL();
}

public interface IGameService : IService
{
	bool GetApplicationInstalledByPackageName(string packageName);
	void StartApplication(string packageName);
}

public interface IFirewareService : IService
{
	void CheckFirewareUpdate();
	/// <summary>
	/// type picks the firmware part by its int value, 0 MCU or 1 BLE.
	/// </summary>
	bool GetUpgrageProgress(FirewareType type);
	void RecordFirewareVersion();
	void UpdateFireware(bool flag, FirewareType firewareType);
	/// <summary>
	/// Sets both parts in one call, while GetFirewareVersion reads one part by FirewareType.
	/// </summary>
	void SetFirewareVersion(int mcuVersion, int bleVersion);
	int GetFirewareVersion(FirewareType type);
	string GetJoystickName();
	bool GetEnableJoystickReport();
	void SetEnableJoystickReport(bool flag);
}
