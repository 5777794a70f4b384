/*
 * Decompresses one 7z pck, or one entry of it, on a thread-pool thread started by the base class.
 * It extracts into a temporary folder and merges the result into the pck under the shared Locker.
 * Progress and completion are reported through App.EventMgr events. The completion event carries
 * the same UnZipPckInfo, so the base class can run the caller's callbacks and start the next job.
 */
using ICSharpCode.SharpZipLib;
using System;
using System.IO;
using Horizon;

// 7z压缩包异步解压处理

public class MultiThread7zper : MultiThreadUnCompressBase
{
    public MultiThread7zper() 
    {
    }

    // 继承类需要先调用
    public override void Init() 
    {
        // 继承类设置解压类型
        base.Init();
        // Set after base.Init so it replaces the base default. Init also prepares the 7z toolkit
        // that UnZipThreadFunc uses.
        _unZipType = UnZipType.SevenZip;
        ICSharpCode.SharpZipLib.Lzma7zToolkit.Instance.Init();
    }

    /// <summary>
    /// 解压线程对象具体实现,在线程函数中调用文件锁确保解压操作安全高效
    /// </summary>
    public override void UnZipThreadFunc(System.Object param)
	{
        var pckInfo = (UnZipPckInfo)param;

        var pckName = pckInfo.pckName;

        // Looks in the cache folder first and falls back to the bundled assets folder. If neither
        // holds the file, it is only logged and extraction is still attempted.
        string filePath = Path.Combine(App.PckCheckerMgr.CacheResFolder, pckName);
        if (File.Exists(filePath) == false)
        {
            filePath = Path.Combine(App.PckCheckerMgr.AssetsResFolder, pckName);
        }

        if (File.Exists(filePath) == false)
        {
            var message = "filePath : " + filePath + "---- not exist";
            Horizon.Debug.Log("ERROR:LoginProxy.OnUnZipBaseTwoCompleted, error = " + message);
        }

        // The entry name is part of the temp folder name, so different entries of one pck extract
        // to separate folders: a.pck with entry x gives a.pckxtemp, and with no entry gives
        // a.pcktemp.
        string tempPath = Path.Combine(App.PckCheckerMgr.CacheResFolder, pckName + (pckInfo.entryName == null ? string.Empty : pckInfo.entryName) + "temp");
        if (!Directory.Exists(tempPath))
        {
            lock (LockerFile)
            {
                Directory.CreateDirectory(tempPath);
            }
        }
        HDebug.Log("Begin Un7zToFolder..............");
        Lzma7zToolkit.Un7zToFolder(filePath, tempPath, pckInfo.entryName, (filename, result) => {
            if (result.zs == SevenZipStatus.OK)
            {
                DateTime start = DateTime.Now;

                // Pck Merge 加锁
                lock (MultiThreadUnCompressBase.Locker)
                {
                    // The static Locker makes merges from every decompressor instance and thread
                    // run one at a time.
                    App.PckCheckerMgr.PckMergeProcess(tempPath, filePath);
                }
                Directory.Delete(tempPath);

                TimeSpan ts2 = (DateTime.Now - start);
                HDebug.Log("Un7zToFolder, finish --- span pck merge time : " + ts2.TotalSeconds);

                // ps:UnZipProgressEvent会有一次进度为消息，当进度回调到100%，程序就结束，不再发送回调信息
                // 所以，此时如果强行发送100%消息，则会造成在Un7zToFolder方法还没回调结束，传下来的进度已经是100%，导致报错。
                // 直接设置为置为100%可保证下载进度界面的正常显示，而不会提前跳出下载进度界面
                var unzipProgressEvent = new UnZipProgressEvent ("OnMultiThreadUnZipProgress");
                unzipProgressEvent.filename = result.name;
                unzipProgressEvent.progress = 1.0f;
                App.EventMgr.SendEvent (unzipProgressEvent);

                // 后面会进行文件拷贝删除等操作，需要耗费时间，耗费多长时间，这里并不统计
                var unzipCompletedEvent = new OTA_UnZiper.UnZipCompleteEvent("CommonUnZipCallback");
                unzipCompletedEvent.fileName = pckInfo;
                App.EventMgr.SendEvent(unzipCompletedEvent);
            }
            else if (result.zs == SevenZipStatus.Processing)
            {
                var unzipProgressEvent = new UnZipProgressEvent("OnMultiThreadUnZipProgress");
                unzipProgressEvent.filename = result.name;
                unzipProgressEvent.progress = result.progress;
                App.EventMgr.SendEvent(unzipProgressEvent);
            }
            else if (result.zs == SevenZipStatus.Fail)
            {
                Horizon.Debug.Log("ERROR:LoginProxy.OnUnZipBaseTwoCompleted, error = " + result.message);
                // A failure still sends the completion event, so the base class removes the job
                // and runs its callbacks.
                var failCompletedEvent = new OTA_UnZiper.UnZipCompleteEvent("CommonUnZipCallback");
                failCompletedEvent.fileName = pckInfo;
                App.EventMgr.SendEvent(failCompletedEvent);
            }
        });
	}
}
