/*
 * Downloads files over BestHTTP, either as one streamed request or as a chain of ranged requests
 * that continue from a byte offset kept in PlayerPrefs under the URL. Request registers the
 * caller's callback and a DownloadingFileInfo under the file name and sends the first request. The
 * response handlers then append data to the file in the cache folder, and for resumable types
 * ResumeDownloadCallback keeps sending the next range until the final byte arrives. Completion and
 * 404s end in OnCompletedDownload, which unpacks .pck files or invokes the callback, and then
 * ClearDownloadFinish drops both dictionary entries. Failed requests go to a retry dialog, and
 * OnApplicationResume aborts requests on pause and restarts them on resume.
 */
using System;
using System.Collections;
using BestHTTP;
using CommonUtilities;
using Horizon;
using System.IO;
using System.Collections.Generic;
using UnityEngine;


/// <summary>
/// Per-file download state, stored in _DownloadInfoDict under the file name; startTime is taken at
/// construction and feeds the per-file speed in DownloadProgress.
/// </summary>
public class DownloadingFileInfo
{
    public string fileName;
    public string savePath;
    DateTime startTime;
    public OTADownloaderType downloadType;
    /// <summary>
    /// The request most recently sent for this file; it is replaced for every new range, so
    /// aborting it stops whatever is currently in flight.
    /// </summary>
    public HTTPRequest request;
    public string url;
    public int version;

    public DownloadingFileInfo(string fileName, string savePath,OTADownloaderType downloadType,string url,int version)
    {
        this.fileName = fileName;
        this.savePath = savePath;
        this.downloadType = downloadType;
        this.startTime = DateTime.Now;
        this.version = version;
        this.url = url;
    }

    public TimeSpan GetDownloadTimeSpan()
    {
       return DateTime.Now - startTime;
    }
}

/// <summary>
/// Payload of the "PostDownloadingProgress" notification; progress is the fraction of the whole
/// file received, from 0 to 1.
/// </summary>
public class HttpDownloadingProgressInfo
{
    public HTTPRequest request;
    public float progress;
}

public class BestHttpDownloader
{

    /// <summary>
    /// Reset by every Request call, so the total speed in DownloadProgress is measured from the
    /// latest Request, not the first.
    /// </summary>
    DateTime _startDateTime;
    /// <summary>
    /// A second Request for a file already pending combines its callback into this delegate with +=
    /// instead of starting another download.
    /// </summary>
    public Dictionary<string, Horizon.Action<object>> _DownloadCallbackDict = new Dictionary<string, Horizon.Action<object>>();
    public Dictionary<string, DownloadingFileInfo> _DownloadInfoDict = new Dictionary<string, DownloadingFileInfo>();
    /// <summary>
    /// 10 MiB (10,485,760 bytes), used both as the span of each ranged request and as the streaming
    /// fragment size.
    /// </summary>
    public int _cacheSize = 1024 * 1024 * 10;
    bool _isShowRetryConfirmDialog;
    /// <summary>
    /// Requests waiting for the user to confirm a retry; being a set, a request that fails
    /// repeatedly before confirmation is retried only once.
    /// </summary>
    public HashSet<HTTPRequest> _retryRequestSet = new HashSet<HTTPRequest>();
    private string lastName = string.Empty;
    /// <summary>
    /// Gate that lets only one DownloadProgress coroutine wait and log at a time.
    /// </summary>
    private bool isProgress = false;
    /// <summary>
    /// Latest byte count reported per URL path; the values are summed for the total speed.
    /// </summary>
    private Dictionary<string,int> downloadDictTest = new Dictionary<string, int>();

    /// <summary>
    /// Starts a download unless one for fileName is already pending, in which case the callback is
    /// merged and the method returns. Resumable types use PlayerPrefs under the URL as the last
    /// byte already written.
    /// </summary>
    public void Request(string fileName, string url, int version,Horizon.Action<object> action, OTADownloaderType type)
    {
        _startDateTime = DateTime.Now;
        if (!_DownloadCallbackDict.ContainsKey(fileName))
        {
            _DownloadCallbackDict.Add(fileName, action);
            var savePath = App.ResUpdateMgr.CacheFolder + "/" + fileName;
            var downloadInfo = new DownloadingFileInfo(fileName, savePath, type, url, version);
            if (!_DownloadInfoDict.ContainsKey(fileName))
            {
                _DownloadInfoDict.Add(fileName, downloadInfo);
            }
            else
            {
                _DownloadInfoDict[fileName] = downloadInfo;
            }
        }
        else
        {
            _DownloadCallbackDict[fileName] += action;
            return;
        }

        App.DownloaderChecker.AddToPckFile(fileName);

        HTTPRequest req;
        if (BaseOTAAssetManager.IsResumeDownload(type))
        {
            // PlayerPrefs.GetInt returns 0 when no value exists, so a first download takes the
            // HEAD branch.
            var range = PlayerPrefs.GetInt(url);
            //range 为0  改为HEAD请求
            if (range == 0)
            {
                req = new HTTPRequest(new Uri(url), HTTPMethods.Head, (req1, resp) => { OnResumeDownload(req1, resp); });
            }
            else
            {
                // The saved value is the last byte written, so the next range begins one byte
                // later; for example 10485760 becomes a request from 10485761.
                range ++;
                req = new HTTPRequest(new Uri(url), HTTPMethods.Get, (req1, resp) => { OnResumeDownload(req1, resp); });
            }

            // HEAD requests carry a range too, so the reply holds a Content-Range that
            // ResumeDownloadCallback checks before sending the first GET.
            req.SetRangeHeader(range, range + _cacheSize);
        }
        else
        {
            // A normal download always starts from the first byte, so any partial file is removed.
            if (File.Exists(_DownloadInfoDict[fileName].savePath))
            {
                File.Delete(_DownloadInfoDict[fileName].savePath);
            }
            // The streaming callback runs repeatedly, each time with fragments of up to
            // StreamFragmentSize bytes, which OnNormalDownload appends.
            req = new HTTPRequest(new Uri(url), (req1, resp) => { OnNormalDownload(req1, resp); });
            req.UseStreaming = true;
        }

        req.OnProgress = OnDownloadProgress;
        req.DisableCache = true;
        req.StreamFragmentSize = _cacheSize;
        // Stored so AboutDownload and ResumeDownload can abort the request in flight.
        _DownloadInfoDict[fileName].request = req;
        HTTPManager.SendRequest(req);

    }


    /// <summary>
    /// Called repeatedly while a streamed download runs; each call appends the fragments received
    /// since the last call, and FileMode.Append creates the file on the first write. The last call
    /// has IsStreamingFinished set.
    /// </summary>
    public void OnNormalDownload(HTTPRequest req, HTTPResponse resp)
    {
        if(!CheckResultStatus(req, resp))
            return;

       var fileFragments = resp.GetStreamedFragments();
       string fileName = GetRequestFileName(req);
       string savePath = _DownloadInfoDict[fileName].savePath;
        if (fileFragments != null)
        {
            using (var fs = new FileStream(savePath, FileMode.Append))
            {
                foreach (var fragment in fileFragments)
                {
                    fs.Write(fragment, 0, fragment.Length);
                }
            }
        }

        if (resp.IsStreamingFinished)
        {
            OnCompletedDownload(fileName);
        }
    }

    /// <summary>
    /// Handles the first reply of a resumable download. Only 206 continues the chain; 416 resets
    /// the offset and restarts from byte 0, while 200 and a server refusing ranges are only logged.
    /// </summary>
    public void OnResumeDownload(HTTPRequest req, HTTPResponse resp)
    {
        if (!CheckResultStatus(req, resp))
            return;

        if (resp.StatusCode == 416) // The requested range cannot be supplied by either server or cache.
        {
            DeleteRetryRequest(req);
            Horizon.Debug.LogError("Requested range not satisfiable");
        }
        else if (resp.StatusCode == 200) // 200 (OK) doesn't sound correct, but it's what the server returns for a fully
        {                                // downloaded file when the client sends a Range request.
            Horizon.Debug.LogError("Partial content doesn't supported by theserver, content can be downloaded as a whole.");
        }
        else if (resp.HasHeaderWithValue("accept-ranges", "none"))
        {
            Horizon.Debug.LogError("Server doesn't supports the 'Range' header! The file can't be downloaded in parts.");
        } // check stuffs
        else if (resp.StatusCode == 206)
        {
            ResumeDownloadCallback(req, resp);
        }
        else if (resp.StatusCode == 404)
        {
           OnErrorInterrupt(req,resp.StatusCode);
        }
    }

     /// <summary>
     /// Handles each 206 chunk: appends the body, saves its LastBytePos as the new offset, finishes
     /// when the last byte of the file has arrived, and otherwise asks for the next range. Example:
     /// ContentLength 25,000,000; chunks end at 10485760, then 20971521, then 24,999,999, which
     /// equals ContentLength - 1 and completes.
     /// </summary>
     public void ResumeDownloadCallback(HTTPRequest req, HTTPResponse resp)
    {
        
        if (!CheckResultStatus(req, resp))
            return;
  
        string fileName = GetRequestFileName(req);
        string savePath = _DownloadInfoDict[fileName].savePath;

        var rangeHeader = resp.GetRange();

        if (rangeHeader == null)
        {
             OnErrorInterrupt(req, resp.StatusCode);
            Horizon.Debug.LogError("No 'Content-Range' header returned from the server!");
            return;
        }
        
        if (!rangeHeader.IsValid)
        {
            OnErrorInterrupt(req, resp.StatusCode);

            HDebug.LogError("No valid 'Content-Range' header returned from the server!");
            return;
        }

        // A HEAD reply has no body, so nothing is written and the chain starts from the saved
        // offset.
        if (req.MethodType != BestHTTP.HTTPMethods.Head)
        {
            using (FileStream fs = new FileStream(savePath, FileMode.Append))
            {

                fs.Write(resp.Data, 0, resp.Data.Length);
            }
            // Saved after every chunk, so a restart or retry resumes right after the last written
            // byte.
            PlayerPrefs.SetInt(req.Uri.AbsoluteUri, rangeHeader.LastBytePos);

            HDebug.LogWarning(string.Format("Download Status: {0}-{1}/{2}", rangeHeader.FirstBytePos,
                                        rangeHeader.LastBytePos,
                                        rangeHeader.ContentLength));
            
            // LastBytePos is zero-based, so the file is complete when it equals ContentLength - 1.
            if (rangeHeader.LastBytePos == rangeHeader.ContentLength - 1)
            {
                OnCompletedDownload(fileName);
                return;
            }
        }
       

        // UseStreaming is left unset here, which is how ResumeRetryRequest tells a ranged request
        // from a streamed one.
        HTTPRequest range = new HTTPRequest(req.Uri, HTTPMethods.Get, true, ResumeDownloadCallback);

        int newRange = 0;
        if (req.MethodType != BestHTTP.HTTPMethods.Head)
        {
            newRange = rangeHeader.LastBytePos + 1;
        }
        else
        {
            // After a HEAD the offset comes from PlayerPrefs; Request sends HEAD only when that
            // value is 0.
            newRange = PlayerPrefs.GetInt(req.Uri.AbsoluteUri);
        }

        HDebug.Log(newRange + ",  " + newRange + _cacheSize);
        range.SetRangeHeader( newRange, newRange + _cacheSize);
        range.DisableCache = true;
        range.OnProgress = OnDownloadProgress;
        _DownloadInfoDict[fileName].request = range;
        HTTPManager.SendRequest(range);
    }

    /// <summary>
    /// Publishes progress for show-loading downloads only. For ranged requests `downloaded` counts
    /// only the current chunk, so FirstBytePos is added: a chunk starting at 10,485,761 with
    /// 2,000,000 bytes in, out of 25,000,000, gives about 0.499 and the label "12.5M/25.0M",
    /// counting 1,000,000 bytes per M.
    /// </summary>
    void OnDownloadProgress(BestHTTP.HTTPRequest request, int downloaded, int length)
    {

        float d = PlayerPrefs.GetInt(request.Uri.AbsoluteUri);
        string fileName = GetRequestFileName(request);

        if (!IsShowLoadView(fileName))
        {
            return;
        }

        if (request == null || request.Response == null)
        {

            HDebug.LogError("request is null!");
            return;
        }
        
        if (BaseOTAAssetManager.IsResumeDownload(_DownloadInfoDict[fileName].downloadType))
        {
            var rangeHeader = request.Response.GetRange();
            App.Notifier.SendNotification("UpdateTipsText", DataStr.getLocalString("SID_VERSIONLOWDOWNLOAD") + " : " + request.Uri.AbsolutePath);
            var progress = (float)(rangeHeader.FirstBytePos + downloaded) / rangeHeader.ContentLength;
            HttpDownloadingProgressInfo info = new HttpDownloadingProgressInfo();
            info.progress = progress;
            info.request = request;
            App.Notifier.SendNotification("PostDownloadingProgress", info);
            var loadStr = string.Format("{0:f1}M/{1:f1}M", (rangeHeader.FirstBytePos + downloaded) / 1000000f, rangeHeader.ContentLength * 1f / 1000000f);
            App.Notifier.SendNotification("UpdateDownloadingSizeLabel", loadStr);
            Coroutines.Run(DownloadProgress(request, rangeHeader.FirstBytePos + downloaded, rangeHeader.ContentLength));
        }
        else
        {
            App.Notifier.SendNotification("UpdateTipsText", DataStr.getLocalString("SID_VERSIONLOWDOWNLOAD") + " : " + request.Uri.AbsolutePath);
            HttpDownloadingProgressInfo info = new HttpDownloadingProgressInfo();
            info.progress = (float)downloaded / length;
            info.request = request;
            App.Notifier.SendNotification("PostDownloadingProgress", info);
            var loadStr = string.Format("{0:f1}M/{1:f1}M", downloaded / 1000000f, length * 1f / 1000000f);
            App.Notifier.SendNotification("UpdateDownloadingSizeLabel", loadStr);

            Coroutines.Run(DownloadProgress(request, downloaded,length));
        }
    }

    /// <summary>
    /// Debounced speed logger: the first call sets isProgress, waits 2 seconds, records the byte
    /// count it was given and logs per-file and total speed; calls arriving during the wait do
    /// nothing. Total speed is the sum of the recorded counts divided by the seconds since
    /// _startDateTime, at least 1; 30,000,000 bytes over 15 s logs 2000 KB/S.
    /// </summary>
    public IEnumerator DownloadProgress(HTTPRequest req, int downloaded, int length)
    {
        if (!isProgress)
        {
            isProgress = true;
            yield return new WaitForSeconds(2);
            if (downloadDictTest.ContainsKey(req.Uri.AbsolutePath))
            {
                downloadDictTest[req.Uri.AbsolutePath] = downloaded;
            }
            else
            {
                downloadDictTest.Add(req.Uri.AbsolutePath, downloaded);
            }

            lastName = req.Uri.AbsolutePath;

            //文件名可能会更改
            string fileName = req.Uri.AbsolutePath.Substring(req.Uri.AbsolutePath.LastIndexOf('/') + 1);
            if (!_DownloadInfoDict.ContainsKey(fileName))
            {
                isProgress = false;
                yield break;
            }

            var timeCost = CommonUtilities.Utils.ts2HMS((long)_DownloadInfoDict[fileName].GetDownloadTimeSpan().TotalSeconds);
            int totalDSize = 0;

            foreach (var value in downloadDictTest.Values)
            {
                totalDSize += value;
            }

            int seconds = (int)(DateTime.Now - _startDateTime).TotalSeconds;
            if (seconds <= 0)
            {
                seconds = 1;
            }
            double totalSpeed = totalDSize / seconds;

            string logFormat = fileName + ", " + downloaded + ", " + length + ", Time : " + timeCost + ", 速度 : " +
                               (int) (downloaded / _DownloadInfoDict[fileName].GetDownloadTimeSpan().TotalSeconds) / 1000 + "KB/S" + ", 总速度 : " +
                               (int) totalSpeed / 1000 + "KB/S";
            UnityEngine.Debug.Log(logFormat);
            isProgress = false;
        }
        yield return null;
    }

    /// <summary>
    /// Returns true only when the response can be processed. A 404 goes to OnErrorInterrupt, error
    /// and timeout states schedule a retry prompt, and Aborted returns false silently, so pausing
    /// triggers no retry.
    /// </summary>
    public bool CheckResultStatus(HTTPRequest req, HTTPResponse resp)
    {
        if (resp != null && resp.StatusCode == 404)
        {
            OnErrorInterrupt(req, resp.StatusCode);
            return false;
        }

        switch (req.State)
        {
            // The request finished with an unexpected error. The request's Exception property may contain more info about the error.
            case HTTPRequestStates.Error:
                Coroutines.Run(ShowRetryConfirmDialog(req));
                Horizon.Debug.LogError("Request Finished with Error! " + (req.Exception != null ? (req.Exception.Message + "\n" + req.Exception.StackTrace) : "No Exception"));
                return false;

            // Connecting to the server timed out.
            case HTTPRequestStates.ConnectionTimedOut:
                Coroutines.Run(ShowRetryConfirmDialog(req));
                Horizon.Debug.LogError("Connection Timed Out!");
                return false;

            // The request didn't finished in the given time.
            case HTTPRequestStates.TimedOut:
                Coroutines.Run(ShowRetryConfirmDialog(req));
                Horizon.Debug.LogError("Processing the request Timed Out!");
                return false;

            // The request was aborted by the client, for example on pause.
            case HTTPRequestStates.Aborted:
                return false;
        }

        return true;
    }

    /// <summary>
    /// After 0.3 s, a show-loading download adds its request to the retry set and shows a single
    /// dialog; failures arriving while it is open join the set and are all retried by the one OK
    /// press. Other downloads are retried at once without asking.
    /// </summary>
    public IEnumerator ShowRetryConfirmDialog(HTTPRequest req)
    {
        yield return  new WaitForSeconds(0.3f);
        string fileName = GetRequestFileName(req);
        if (IsShowLoadView(fileName))
        {
            if (!_retryRequestSet.Contains(req))
            {
                _retryRequestSet.Add(req);
            }

            if (!_isShowRetryConfirmDialog)
            {
                _isShowRetryConfirmDialog = true;
                App.UIMgr.ShowConfirmationOkCancel("Hint",
                    "Continue Downloading", true, BasePopupView.PopupView_Type.OK, "OK", string.Empty, (btn, data) =>
                    {
                        foreach (var request in _retryRequestSet)
                        {
                            ResumeRetryRequest(request);
                        }

                        _retryRequestSet.Clear();
                        _isShowRetryConfirmDialog = false;
                    });
            }

        }
        else
        {
            ResumeRetryRequest(req);
        }
    }

    /// <summary>
    /// Restarts a resumable download from scratch: the saved offset becomes 0, the partial file is
    /// deleted, and the same request is resent for bytes 0 to _cacheSize.
    /// </summary>
    public void DeleteRetryRequest(HTTPRequest req)
    {
        PlayerPrefs.SetInt(req.Uri.AbsoluteUri, 0);
        int range = PlayerPrefs.GetInt(req.Uri.AbsoluteUri);
        req.SetRangeHeader(range, range + _cacheSize);
        string fileName = GetRequestFileName(req);
        string savePath = _DownloadInfoDict[fileName].savePath;
        if (File.Exists(savePath))
        {
            File.Delete(savePath);
        }

        HTTPManager.SendRequest(req);
    }

    /// <summary>
    /// Aborts the request before resending it, so the old attempt cannot also deliver data.
    /// </summary>
    public void ResumeRetryRequest(HTTPRequest req)
    {
        int range = PlayerPrefs.GetInt(req.Uri.AbsoluteUri);
        req.Abort();
        if (req.UseStreaming)
        {
            // A normal download is fetched again from the start, so the partial file is removed.
            string savePath = App.ResUpdateMgr.CacheFolder + "/" + GetRequestFileName(req);
            if (File.Exists(savePath))
            {
                File.Delete(savePath);
            }
        }
        else
        {
            // The saved value is the last byte written, so the retry starts one byte after it.
            if (range > 0)
            {
                range++;
            }
            req.SetRangeHeader(range, range + _cacheSize);
        }
        HTTPManager.SendRequest(req);
    }

    /// <summary>
    /// Reports the error code and then finishes the download with whatever is on disk, so the
    /// callback still runs and the entries are cleared. The file name is the text after the last
    /// '/' of the URI.
    /// </summary>
    void OnErrorInterrupt(HTTPRequest request,int code = -1)
    {
        App.Notifier.SendNotification("SHOW_HINT_MESSAGE_LABEL",
            request.Uri.AbsolutePath + " : " + "Code  " + code);

        HDebug.LogError("Download Error Happen! Interrupt file : " + request.Uri.AbsoluteUri + "Code : " + code);
        var fileName = request.Uri.AbsoluteUri.Substring(request.Uri.AbsoluteUri.LastIndexOf('/') + 1);
        OnCompletedDownload(fileName);
    }

    /// <summary>
    /// Ends a download in one of three ways: with no file on disk it invokes the callback with the
    /// file name; a .pck file hands the callback to ExecuteUnZip; any other file logs an error and
    /// invokes the callback. The entries are cleared in every case, and removing the dictionary
    /// entry leaves the delegate already handed on intact.
    /// </summary>
    void OnCompletedDownload(string filename)
    {
        string tempPath = App.ResUpdateMgr.CacheFolder + "/" + filename;

        if (!File.Exists(tempPath))
        {
            if (_DownloadCallbackDict.ContainsKey(filename))
            {
                _DownloadCallbackDict[filename].Invoke(filename);
            }
            ClearDownloadFinish(filename);
            return;
        }

        if (filename.EndsWith(".pck"))
        {
            App.MultiThreadDecompress.ExecuteUnZip(filename, _DownloadCallbackDict[filename], null, ZipThreadType.ONE);
        }
        else
        {
            UnityEngine.Debug.LogError("Not support uncompress bundles(.pck) now!");
            if (_DownloadCallbackDict.ContainsKey(filename))
            {
                _DownloadCallbackDict[filename].Invoke(filename);
            }
        }
        ClearDownloadFinish(filename);
    }

    /// <summary>
    /// After this a new Request for the same name starts a fresh download instead of merging
    /// callbacks.
    /// </summary>
    public void ClearDownloadFinish(string filename)
    {
        App.DownloaderChecker.RemovePckInFlagFile(filename);
        _DownloadCallbackDict.Remove(filename);
        _DownloadInfoDict.Remove(filename);
    }

    /// <summary>
    /// True only for the three show-loading types; unknown names return false, which makes the
    /// progress and retry handlers treat finished downloads as hidden.
    /// </summary>
    public bool IsShowLoadView(string fileName)
    {
        if (!_DownloadInfoDict.ContainsKey(fileName))
            return false;

        if (_DownloadInfoDict[fileName].downloadType == OTADownloaderType.NormalEnableResume_Showloading || _DownloadInfoDict[fileName].downloadType == OTADownloaderType.PckEnableResume_Showloading
            || _DownloadInfoDict[fileName].downloadType == OTADownloaderType.Pck_Showloading)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// The last URI path segment, for example "a.pck" from ".../res/a.pck"; it must match the
    /// fileName given to Request for the dictionary lookups to find the entry.
    /// </summary>
    public string GetRequestFileName(HTTPRequest req)
    {
        return req.Uri.Segments[req.Uri.Segments.Length - 1];
    }

    public virtual void OnApplicationResume(bool isPause)
    {
        if (isPause)
        {
            AboutDownload();
        }
        else
        {
            ResumeDownload();
        }
    }

    /// <summary>
    /// Reissues every download that still has a request. The values are copied to a list because
    /// Request rewrites both dictionaries, and the callback entry is removed first so Request
    /// starts a new download instead of only merging the callback.
    /// </summary>
    private void ResumeDownload()
    {
        HashSet<string> fileSet = new HashSet<string>();
        foreach (var info in new List<DownloadingFileInfo>(_DownloadInfoDict.Values))
        {
            if (info.request != null)
            {
                UnityEngine.Debug.Log("request state: " + info.request.State);
            }
            else
            {
                UnityEngine.Debug.Log("Request is null");
            }
            if (info.request != null)
            {
                // The old request is stopped first, so it cannot append to the restarted file.
                info.request.Abort();
                // Read before the entry is removed so the same callback is passed back to Request.
                var call = _DownloadCallbackDict[info.fileName];
                if (!fileSet.Contains(info.fileName))
                {
                    _DownloadCallbackDict.Remove(info.fileName);
                    fileSet.Add(info.fileName);
                }
                Request(info.fileName, info.url, info.version, call, info.downloadType);
            }
        }
        fileSet.Clear();
    }

    /// <summary>
    /// Aborts every request but keeps both dictionaries, so ResumeDownload can restart them; the
    /// Aborted state stops CheckResultStatus from prompting a retry.
    /// </summary>
    public void AboutDownload()
    {
        foreach (var info in _DownloadInfoDict.Values)
        {
            if (info.request != null)
            {
                info.request.Abort();
            }
        }
    }
}
