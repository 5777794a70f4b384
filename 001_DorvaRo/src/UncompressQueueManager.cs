/*
 * Decompresses a list of cached pck files that need updating and calls one callback when all are
 * done. Each started job raises _loadingCount through CheckShowLoading and lowers it in its
 * completion callback. allFinishCallback runs when that count returns to zero, or at once for an
 * empty list.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Horizon;
using Horizon.Resource;

public class UncompressQueueManager
{
    private int _loadingCount = 0;

    public UncompressQueueManager() 
    {
    }

    public void UncompressQueueStart(List<string> fileList, System.Action allFinishCallback) {
        if (fileList.Count == 0) {
            allFinishCallback ();
            return;
        }
        for (int counter = 0; counter < fileList.Count; counter++) {
            if (App.PckCheckerMgr.IsLocalPckNeedUpdate (fileList [counter])) { 
                string tempPath = App.PckCheckerMgr.CacheResFolder + "/temp";
                if (!Directory.Exists (tempPath)) {
                    Directory.CreateDirectory (tempPath);
                }

                string path = Path.Combine (App.PckCheckerMgr.CacheResFolder, fileList [counter]);
                CheckShowLoading (OTADownloaderType.UnZip);
                App.MultiThreadDecompress.ExecuteUnZip (path, (arg) => {
                    CheckHideLoading(OTADownloaderType.UnZip);
                    if (_loadingCount == 0) {
                        allFinishCallback ();
                    }
                });
            } else if(counter == (fileList.Count - 1) && _loadingCount == 0) {
                // A file that needs no update starts nothing, and reaching the last file with no
                // job outstanding finishes at once. For a and b where only a needs updating, the
                // count is 1 at b, so the callback waits for a to complete.
                allFinishCallback ();
            }
        }
    }

    public void CheckShowLoading(OTADownloaderType type, string param = "")
    {
        // UnZip is counted here too, unlike in BaseOTAAssetManager.
        if (type == OTADownloaderType.NormalEnableResume_Showloading || type == OTADownloaderType.Pck_Showloading || type == OTADownloaderType.PckEnableResume_Showloading || type == OTADownloaderType.UnZip) {
            _loadingCount++;
        }
        // 如果正在加载，则需要弹出阻断界面
        if (_loadingCount >= 0)
        {
            App.Notifier.SendNotification("OpenLoadingActionView");
        }
    }


    /// <summary>
    /// 检查是否隐藏
    /// </summary>
    public void CheckHideLoading(OTADownloaderType type)
    {
        if (type == OTADownloaderType.NormalEnableResume_Showloading || type == OTADownloaderType.Pck_Showloading || type == OTADownloaderType.PckEnableResume_Showloading|| type == OTADownloaderType.UnZip) {
            _loadingCount--;
        }
        if (_loadingCount <= 0)
        {
            App.Notifier.SendNotification("CloseLoadingActionView");
        }
    }
}
