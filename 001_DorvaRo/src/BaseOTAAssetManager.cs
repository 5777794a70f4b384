/*
 * Fetches over-the-air resources by URL and hands them to the resource manager. GetAsset and
 * GetAssetList take a cache file name from each URL. They then either decompress an existing
 * cached pck through App.MultiThreadDecompress or download it with the shared downloader, and only
 * after that load the asset or report completion. CheckShowLoading and CheckHideLoading wrap each
 * of these asynchronous steps and share _loadingCount, so this class sends the close notification
 * only when no counted request is outstanding.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Horizon.Resource;
using Horizon;

/// <summary>
/// 总OTA 管理打补丁，很多不同的uri，这样做统一管理
/// </summary>
public class BaseOTAAssetManager
{
    /// <summary>
    /// 正在加载个数
    /// </summary>
    private int _loadingCount = 0;

    /// <summary>
    /// One downloader serves every request, and OnApplicationResume forwards the pause state to it.
    /// </summary>
    private BestHttpDownloader _downloader = new BestHttpDownloader ();

    // 这个先按照普通OTA流程走
    protected virtual void GetAsset(string assetName, string url, int version, AssetLoadListener callback, OTADownloaderType type)
    {
        string filename = null;
        if (url.LastIndexOf('/') + 1 > (url.Length - 1))
        {
            HDebug.LogError("The url format is not right :" + url);
            return;
        }
        filename = url.Substring(url.LastIndexOf('/') + 1);
        // An asset already listed in the local resource index is loaded directly, with no download
        // or decompression.
        if (IsLocalExistAsset (assetName) == false) {
            if (App.PckCheckerMgr.CacheResFolder == null) {
                Horizon.Debug.LogError ("Cache Res Folder is null!");
                return;
            }
            // CheckShowLoading runs before both branches, so the CheckHideLoading in either
            // completion callback keeps the counter balanced.
            string newPath = Path.Combine(App.PckCheckerMgr.CacheResFolder, filename);
            // 加载是否需要loading
            CheckShowLoading(type);
            // Decompresses instead of downloading only when the cached file exists, is a pck that
            // the checker says needs updating, and is not listed in DownloaderChecker.
            if (File.Exists (newPath) && App.PckCheckerMgr.IsLocalPckNeedUpdate (filename) && !App.DownloaderChecker.Contains (filename) && newPath.Contains (".pck")) {
                App.MultiThreadDecompress.ExecuteUnZip (newPath, (arg) => {
                // 加载完毕，需要隐藏loading
                    CheckHideLoading(type);
                    App.ResMgr.GetAssetAsync (assetName, callback);
                });
            } else {
                // A cached file still listed in DownloaderChecker is treated as partial. It is
                // deleted unless the type allows resuming, so the download starts from scratch.
                if (App.DownloaderChecker.Contains (filename) && File.Exists (newPath) && !IsResumeDownload (type)) {
                    File.Delete (newPath);
                }
                DebugHelper.Log ("Download : " + url);
                _downloader.Request (filename, url, 1, (arg) => {
                    CheckHideLoading(type);
                    App.ResMgr.GetAssetAsync(assetName, callback);
                }, type);
            }
        } else {
            App.ResMgr.GetAssetAsync (assetName, callback);
        }
    }

    // 这个先按照普通OTA流程走
    public virtual void GetAssetList(List<string> urlList, int version, Horizon.Action callback, OTADownloaderType type)
    {
        // Counts down as each URL finishes, and the callback runs when it reaches zero. With three
        // URLs where one is up to date, that one decrements at once and the callback fires after
        // the other two complete.
        int urlCount = urlList.Count;
        foreach (var url in urlList) {
            string filename = null;
            if (url.LastIndexOf('/') + 1 > (url.Length - 1))
            {
                HDebug.LogError("The url format is not right :" + url);
                return;
            }
            filename = url.Substring(url.LastIndexOf('/') + 1);
            string newPath = Path.Combine(App.PckCheckerMgr.CacheResFolder, filename);
            if (!App.PckCheckerMgr.IsLocalPckNeedUpdate (filename)) {
                urlCount--;
                if (urlCount == 0) {
                    callback ();
                }
            }else {
                CheckShowLoading(type);
                if (File.Exists (newPath) && !App.DownloaderChecker.Contains (filename) && newPath.Contains (".pck")) {
                    App.MultiThreadDecompress.ExecuteUnZip (newPath, (arg) => {
                        urlCount--;
                        if (urlCount == 0) {
                            callback ();
                        }
                        CheckHideLoading(type);
                    });
                }else {
                    if (App.DownloaderChecker.Contains (filename) && File.Exists (newPath) && !IsResumeDownload (type)) {
                        File.Delete (newPath);
                    }
                    DebugHelper.Log ("Download : " + url);
                    _downloader.Request (filename, url, 1, (arg) => {
                        urlCount--;
                        if (urlCount == 0) {
                            callback ();
                        }
                        CheckHideLoading(type);
                    }, type);
                }
            }
        }
    }

    /// <summary>
    /// True for the four resume-enabled download types, with or without the loading view.
    /// </summary>
    public static bool IsResumeDownload(OTADownloaderType type) {
        if (type == OTADownloaderType.NormalEnableResume ||
            type == OTADownloaderType.PckEnableResume ||
            type == OTADownloaderType.NormalEnableResume_Showloading || 
            type == OTADownloaderType.PckEnableResume_Showloading) {
            return true;
        } else {
            return false;
        }
    }


    /// <summary>
    /// 检查是否显示,由于保证阻塞，所以不会加锁
    /// </summary>
    public void CheckShowLoading(OTADownloaderType type, string param = "")
    {
        // Only the three loading-showing types are counted, but the open notification goes out
        // whenever any counted request is outstanding, whatever the type of this call.
        if (type == OTADownloaderType.NormalEnableResume_Showloading ||
            type == OTADownloaderType.Pck_Showloading ||
            type == OTADownloaderType.PckEnableResume_Showloading) {
            _loadingCount++;
        }
        // 如果正在加载，则需要弹出阻断界面
        if (_loadingCount > 0) {
            App.Notifier.SendNotification("OpenLoadingActionView");
        }
    }


    /// <summary>
    /// 检查是否隐藏
    /// </summary>
    public void CheckHideLoading(OTADownloaderType type)
    {
        if (type == OTADownloaderType.NormalEnableResume_Showloading ||
            type == OTADownloaderType.Pck_Showloading ||
            type == OTADownloaderType.PckEnableResume_Showloading) {
            _loadingCount--;
        }
        // Sends the close notification whenever the count is at or below zero, including after
        // requests whose type was never counted.
        if (_loadingCount <= 0)
        {
            App.Notifier.SendNotification("CloseLoadingActionView");
        }
    }

    // 判断本地资源索引中是否有该资源
    public bool IsLocalExistAsset(string assetName)
    {
        string resourceName = App.ResMgr.ResIdxMap.GetBundle(assetName);
        if (string.IsNullOrEmpty(resourceName))
        {
            return false;
        }
        return true;
    }

    public static string OTA_AssetBundle_Url
    {
        get {
            return DorvaRo.SysDef.uiTexUrl + "upload/android/res/";
        }
    }

    public virtual void OnApplicationResume(bool isPause) {
        _downloader.OnApplicationResume (isPause);
    }
}
