/*
 * Forwards download requests from C# to static methods on the Java class whose name is passed to
 * the base constructor, using the JavaObject that AndroidServiceBase provides. Requests that carry
 * a whole DownloadData record serialize it to a JSON string with JsonFx before the call. Queries
 * pass their plain arguments and return what Java returns, and integer states are cast to the C#
 * enums.
 */
using UnityEngine;
using JsonFx.Json;

public sealed class AndroidDownloadService : AndroidServiceBase, IDownloadService
{
    private const string JavaClassName = "com.velnelor.mj.unity.UnityDownloadBusiness";

    public AndroidDownloadService() : base("com.velnelor.mj.unity.UnityDownloadBusiness") { }

    public void DeleteDownload(DownloadData data)
    {
        string result;
        result = JsonWriter.Serialize(data);
        JavaObject.CallStatic("deleteDownload", result);
    }

    public string GetDownloadedDataURL(int type, string id, string title, string downloadURL)
    {
        return JavaObject.CallStatic<string>("getDownloadFilePath", type, id, title, downloadURL);
    }

    public string GetDownloadFolderPath(int resType)
    {

        return JavaObject.CallStatic<string>("getDownloadFolderPath", resType);
    }

    public void GetDownloadInfo()
    {
        JavaObject.CallStatic("getDownloadInfoData");
    }

    public DownloadStateType GetDownloadState(int type, string id, string title, string downloadURL)
    {
        int downloadType;
        downloadType = JavaObject.CallStatic<int>("getDownloadState", type, id, title, downloadURL);
        // The int from Java is cast without a range check, so a number the enum does not name
        // passes through as an unnamed enum value.
        return (DownloadStateType)downloadType;
    }

    public void PauseDownload(DownloadData data)
    {
        string result;
        result = JsonWriter.Serialize(data);
        JavaObject.CallStatic("pauseDownload", result);
    }

    public void StartDownload(DownloadData data)
    {
        // Only starting a download checks connectivity. When the network is unreachable it sends
        // the error-view notification and returns without reaching Java, while pause and delete
        // are sent regardless.
        if (!Services.PublicService.IsNetWorkReachable())
        {
            App.Notifier.SendNotification("OpenNetErrorViewAction");
            return;
        }

        string result;
        result = JsonWriter.Serialize(data);
        JavaObject.CallStatic("startDownload", result);
    }

    public GameDownloadStateType GetGameDownloadState(int resType, string resTitle, string downloadURL, string packageName, int versionCode)
    {
        int downloadType;
        downloadType = JavaObject.CallStatic<int>("getGameDownloadState", resType, resTitle, downloadURL, packageName, versionCode);
        return (GameDownloadStateType)downloadType;
    }
}
