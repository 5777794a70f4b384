/*
 * Decompresses one zip pck on a thread-pool thread started by the base class. The archive is
 * extracted whole into a temporary folder and merged into the pck under the shared Locker. The
 * outcome is reported with a CommonUnZipCallback event carrying the job's UnZipPckInfo, which
 * tells the base class to run the callbacks and start the next job.
 */
using System;
using ICSharpCode.SharpZipLib;
using System.IO;
using Horizon;

// zip包异步解压处理

public class MultiThreadUnZiper : MultiThreadUnCompressBase
{
	public MultiThreadUnZiper() 
    {
	}
		
    // 继承类需要先调用
    public override void Init() 
	{
        // 继承类设置解压类型
        base.Init();
        // Set after base.Init so the subclass type replaces the base default of SevenZip.
        _unZipType = UnZipType.Zip;
    }

	/// <summary>
	/// 解压线程对象具体实现,在线程函数中调用文件锁确保解压操作安全高效
	/// </summary>
	public override void UnZipThreadFunc(System.Object param)
	{
        var pckInfo = (UnZipPckInfo)param;
        var pckName = pckInfo.pckName;
        HDebug.Log("UnZipThreadFunc Start........");

        // Looks in the cache folder first, then the bundled assets folder; a missing file is only
        // logged.
        string filePath = Path.Combine(App.PckCheckerMgr.CacheResFolder, pckName);
        if (File.Exists(filePath) == false)
        {
            filePath = Path.Combine(App.PckCheckerMgr.AssetsResFolder, pckName);
        }

        if (File.Exists(filePath) == false)
        {
            var message = "filePath : " + filePath + "---- not exist";
            HDebug.Log("ERROR:LoginProxy.OnUnZipBaseTwoCompleted, error = " + message);
            HDebug.Log("ERROR:LoginProxy.OnUnZipBaseTwoCompleted, error = " + message);
        }

        // There is no entry name here, so each pck gets one temp folder: a.pck extracts into
        // a.pcktemp.
        string tempPath = Path.Combine(App.PckCheckerMgr.CacheResFolder, pckName + "temp");
        if (!Directory.Exists(tempPath))
        {
            lock (LockerFile)
            {
                Directory.CreateDirectory(tempPath);
            }
        }
        // Set just before each completion event, so the catch block sends one only when none went
        // out. Without that event, a throw would leave the job in the base class's running set and
        // keep its slot busy.
        bool completeSent = false;
        try
        {
            UnityEngine.Debug.LogError("SharpZipToolkit.UnZipToFolder......... filePath : " + filePath + "\n tempPath : " + tempPath);

            SharpZipToolkit.UnZipToFolder(filePath, tempPath, (filename, result) =>
            {
                if (result.zs == ZipStatus.OK)
                {
                    DateTime start = DateTime.Now;
                    // Pck Merge 加锁
                    lock (MultiThreadUnCompressBase.Locker)
                    {
                        // The static Locker makes merges from all decompressor instances run one
                        // at a time.
                        App.PckCheckerMgr.PckMergeProcess(tempPath, filePath);
                    }
                    TimeSpan ts2 = (DateTime.Now - start);
                    // The temp folder is removed after merging and before completion is announced.
                    Directory.Delete(tempPath);
                    HDebug.LogError("CommonUnZipCallback, finish --- span pck merge time : " + ts2.TotalSeconds);

                    var unzipCompletedEvent = new OTA_UnZiper.UnZipCompleteEvent("CommonUnZipCallback");
                    unzipCompletedEvent.fileName = pckInfo;
                    completeSent = true;
                    App.EventMgr.SendEvent(unzipCompletedEvent);
                }
                else if (result.zs == ZipStatus.Processing)
                {
                    var unzipProgressEvent = new UnZipProgressEvent("OnMultiThreadUnZipProgress");
                    unzipProgressEvent.filename = result.name;
                    unzipProgressEvent.progress = result.progress;
                    App.EventMgr.SendEvent(unzipProgressEvent);
                }
                else if (result.zs == ZipStatus.Fail)
                {
                    HDebug.Log("ERROR:LoginProxy.OnUnZipBaseTwoCompleted, error = " + result.message);
                    Horizon.Debug.Log("ERROR:LoginProxy.OnUnZipBaseTwoCompleted, error = " + result.message);
                    // A failure is also reported as completion, so the base class still runs the
                    // callbacks and frees the slot.
                    var failCompletedEvent = new OTA_UnZiper.UnZipCompleteEvent("CommonUnZipCallback");
                    failCompletedEvent.fileName = pckInfo;
                    completeSent = true;
                    App.EventMgr.SendEvent(failCompletedEvent);
                }
            });
        }
        catch (Exception e)
        {
            UnityEngine.Debug.LogError(e.ToString());
            if (!completeSent)
            {
                var errorCompletedEvent = new OTA_UnZiper.UnZipCompleteEvent("CommonUnZipCallback");
                errorCompletedEvent.fileName = pckInfo;
                completeSent = true;
                App.EventMgr.SendEvent(errorCompletedEvent);
            }
        }
	}
}
