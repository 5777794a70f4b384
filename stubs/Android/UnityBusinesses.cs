// Stand-in for the device's business classes (Java com.velnelor.mj.unity.UnityUserBusiness, UnityDownloadBusiness, UnityHistoryBusiness, UnityLocalBusiness, UnityGameBusiness, UnityFirewareBusiness): plain device answers, values kept in public static fields.
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json.Linq;
using UnityEngine;

namespace Android.Device
{
    [JavaClass("com.velnelor.mj.unity.UnityUserBusiness")]
    public class UnityUserBusiness
    {
        /// <summary>The purchase state reported by checkIfPayed; only a test may set it. Unpaid by default.</summary>
        public static bool Paid;
        /// <summary>The proxy method through which checkIfPayed answers (0 purchased, 1 not purchased).</summary>
        public const string PurchasedMethod = "sendPurchased";
        public static readonly List<object[]> PayChecks = new List<object[]>();
        public static readonly List<object[]> PayRequests = new List<object[]>();

        public UnityUserBusiness()
        {
        }

        /// <summary>No account is signed in on this device.</summary>
        public static bool isUserLogin()
        {
            return false;
        }

        public static string getUserInfoJo()
        {
            return "";
        }

        /// <summary>Answers through the registered proxy: not purchased unless a test set Paid.</summary>
        public static void checkIfPayed(int type, string id)
        {
            PayChecks.Add(new object[] { type, id });
            UnityPublicBusiness.Raise(PurchasedMethod, Paid ? 0 : 1);
        }

        /// <summary>Payment needs a signed-in user; the request is only kept.</summary>
        public static void gotoPay(int resourceType, string resourceID, string resourceTitle, int paymentType, float paymentCount)
        {
            PayRequests.Add(new object[] { resourceType, resourceID, resourceTitle, paymentType, paymentCount });
        }
    }

    [JavaClass("com.velnelor.mj.unity.UnityDownloadBusiness")]
    public class UnityDownloadBusiness
    {
        /// <summary>The JSON of each request, in order.</summary>
        public static readonly List<string> Started = new List<string>();
        public static readonly List<string> Paused = new List<string>();
        public static readonly List<string> Deleted = new List<string>();
        /// <summary>1: not downloaded (DownloadStateType.Unload).</summary>
        public static int DownloadState = 1;
        /// <summary>0: not downloaded (GameDownloadStateType.Unload).</summary>
        public static int GameDownloadState;

        public UnityDownloadBusiness()
        {
        }

        public static void startDownload(string json) { Started.Add(json); }
        public static void pauseDownload(string json) { Paused.Add(json); }
        public static void deleteDownload(string json) { Deleted.Add(json); }

        /// <summary>The download lists come back through device callbacks; none are pending here.</summary>
        public static void getDownloadInfoData()
        {
        }

        public static string getDownloadFolderPath(int resType)
        {
            string folder = Path.Combine(Application.persistentDataPath, "download", resType.ToString());
            Directory.CreateDirectory(folder);
            return folder;
        }

        public static string getDownloadFilePath(int type, string id, string title, string downloadURL)
        {
            return Path.Combine(getDownloadFolderPath(type), title ?? id ?? "");
        }

        public static int getDownloadState(int type, string id, string title, string downloadURL)
        {
            return DownloadState;
        }

        public static int getGameDownloadState(int resType, string resTitle, string downloadURL, string packageName, int versionCode)
        {
            return GameDownloadState;
        }
    }

    [JavaClass("com.velnelor.mj.unity.UnityHistoryBusiness")]
    public class UnityHistoryBusiness
    {
        /// <summary>The JSON records written, oldest first.</summary>
        public static readonly List<string> Records = new List<string>();

        public UnityHistoryBusiness()
        {
        }

        public static void writeToHistory(string json)
        {
            Records.Add(json);
        }

        /// <summary>The latest record holding the value (a name or an id) in one of its top-level fields, or "".</summary>
        public static string readFromHistory(string value, int type)
        {
            for (int i = Records.Count - 1; i >= 0; i--)
            {
                JObject record = JObject.Parse(Records[i]);
                foreach (JProperty property in record.Properties())
                {
                    if (property.Value.Type == JTokenType.String && (string)property.Value == value)
                    {
                        return Records[i];
                    }
                }
            }
            return "";
        }

        /// <summary>Lists come back through device callbacks; none are raised here.</summary>
        public static void readAllFromHistory(int type)
        {
        }

        /// <summary>Answers through the registered proxy (sendHistory) with the page of records, newest first: {status, total, data}.</summary>
        public static void queryCinemaHistory(int page, int count)
        {
            JArray data = new JArray();
            for (int i = Records.Count - 1 - (page - 1) * count; i >= 0 && data.Count < count; i--)
            {
                data.Add(Records[i]);
            }
            JObject reply = new JObject { ["status"] = 1, ["total"] = Records.Count, ["data"] = data };
            UnityPublicBusiness.Raise("sendHistory", reply.ToString(Newtonsoft.Json.Formatting.None));
        }
    }

    [JavaClass("com.velnelor.mj.unity.UnityLocalBusiness")]
    public class UnityLocalBusiness
    {
        /// <summary>The proxy method through which getLocalVideoData answers its JSON array.</summary>
        public const string LocalVideoMethod = "sendLocalVideoJSONArray";
        /// <summary>The device's local videos (JSON array); none by default.</summary>
        public static string LocalVideos = "[]";
        public static string DeviceURL = "";
        public static bool AtCurrentDirectory;

        public UnityLocalBusiness()
        {
        }

        public static bool deleteFile(string path)
        {
            if (!File.Exists(path))
            {
                return false;
            }
            File.Delete(path);
            return true;
        }

        public static void getLocalVideoData()
        {
            UnityPublicBusiness.Raise(LocalVideoMethod, LocalVideos);
        }

        // Screen casting: no casting devices are found on this device, so nothing answers.
        public static void getVideoType(string videoPath) { }
        public static void getFlyScreenData() { }
        public static void getFlyScreenType(string videoPath) { }
        public static void forwardDir(string url) { }
        public static void backDir() { }
        public static void flyScreenInit() { }
        public static void freshDevlistClick() { }
        public static void getDeviceResourceList(string id, bool flag) { }
        public static void checkSokect(string ip) { }

        public static bool getCurrentDirectory()
        {
            return AtCurrentDirectory;
        }

        public static string getDeviceURL()
        {
            return DeviceURL;
        }
    }

    [JavaClass("com.velnelor.mj.unity.UnityGameBusiness")]
    public class UnityGameBusiness
    {
        public static readonly HashSet<string> InstalledPackages = new HashSet<string>();
        public static readonly List<string> StartedPackages = new List<string>();

        public UnityGameBusiness()
        {
        }

        public static bool apkHasInstalled(string packageName)
        {
            return packageName != null && InstalledPackages.Contains(packageName);
        }

        public static void startPlayApk(string packageName)
        {
            StartedPackages.Add(packageName);
        }
    }

    [JavaClass("com.velnelor.mj.unity.UnityFirewareBusiness")]
    public class UnityFirewareBusiness
    {
        /// <summary>Firmware versions by type (0 MCU, 1 BLE).</summary>
        public static int McuVersion;
        public static int BleVersion;
        public static string JoystickName = "";
        public static bool EnableJoystickReport;
        public static int UpdateChecks;
        public static int VersionRecords;
        public static readonly List<object[]> Updates = new List<object[]>();

        public UnityFirewareBusiness()
        {
        }

        public static void checkFirewareUpdate() { UpdateChecks++; }
        public static void recordFirewareVersion() { VersionRecords++; }

        /// <summary>No upgrade runs on this device.</summary>
        public static bool getUpgradeProgress(int type)
        {
            return false;
        }

        public static void updateFireware(bool flag, int type)
        {
            Updates.Add(new object[] { flag, type });
        }

        public static int getFirewareVersion(int type)
        {
            return type == 0 ? McuVersion : BleVersion;
        }

        public static string getJoystickName() { return JoystickName; }
        public static bool getEnableJoystickReport() { return EnableJoystickReport; }

        public static void setEnableJoystickReport(bool flag)
        {
            EnableJoystickReport = flag;
        }
    }
}
