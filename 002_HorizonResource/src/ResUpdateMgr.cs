/*
 * Downloads a queue of update files one at a time into CacheFolder. AddDownloadRes collects unique
 * URLs, and ReStartUpdate asks the downloader for the first one. Each successful result is written
 * to the cache, dropped from the queue, reported to the progress and per-file handlers, and then
 * the next URL is requested. A failed download stops the chain and leaves that URL and the rest
 * queued, so a later ReStartUpdate picks up from there. The downloader and CacheFolder must be set
 * before ReStartUpdate, and the Merge methods pass straight through to ResIdxToolkit.
 */
using System.Collections.Generic;
using System.IO;
using Horizon.Net;

namespace Horizon.Resource
{
// downloads the resource files of an update into the cache folder
public class ResUpdateMgr
{
    public delegate void CompleteUpdateHandler();
    public delegate void CompleteDownloadHandler(string filename);
    public delegate void ErrorDownloadHandler(string filename, DownloadException e);
    public delegate void ProgressHandler(string filename, float progress);

    private CompleteUpdateHandler onCompleteUpdate;
    private CompleteDownloadHandler onCompleteDownload;
    private ErrorDownloadHandler onErrorDownload;
    private ProgressHandler onProgress;
    /// <summary>
    /// URLs still to fetch; DownloadNext always requests the first entry, and an entry leaves the
    /// list only after its file has been written.
    /// </summary>
    private List<string> downloadFiles = new List<string>();
    /// <summary>
    /// Queue length at the last ReStartUpdate, used as the denominator for progress.
    /// </summary>
    private int total;

    public DownloadMgr downloader;
    public string CacheFolder { get; set; }

    public IEnumerable<string> DownloadFiles
    {
        get { return downloadFiles; }
    }

    public void SetCompleteUpdateHandler(CompleteUpdateHandler handler) { onCompleteUpdate = handler; }
    public void SetCompleteDownloadHandler(CompleteDownloadHandler handler) { onCompleteDownload = handler; }
    public void SetErrorDownloadHandler(ErrorDownloadHandler handler) { onErrorDownload = handler; }
    public void SetProgressHandler(ProgressHandler handler) { onProgress = handler; }

    public void AddDownloadRes(string url)
    {
        // Null, empty and repeated URLs are ignored, so each file is fetched at most once per run.
        if(!string.IsNullOrEmpty(url) && !downloadFiles.Contains(url))
            downloadFiles.Add(url);
    }

    public bool IsNeedUpdate()
    {
        return downloadFiles.Count > 0;
    }

    // download what is left, one file after another
    public void ReStartUpdate()
    {
        // Progress is measured against what remains now. With 4 files left, the first success
        // reports 1 - 3/4 = 0.25; after a restart with 2 left, the next success reports 0.5.
        total = downloadFiles.Count;
        DownloadNext();
    }

    private void DownloadNext()
    {
        // An empty queue fires onCompleteUpdate at once, with no download.
        if(downloadFiles.Count == 0)
        {
            if(onCompleteUpdate != null)
                onCompleteUpdate();
            return;
        }
        downloader.Download(downloadFiles[0], OnDownload);
    }

    private void OnDownload(string name, DownloadStatus st)
    {
        // Any non-zero status ends the chain here without calling DownloadNext; the URL stays
        // first in the queue for the next ReStartUpdate.
        if(st.status != 0)
        {
            if(onErrorDownload != null)
                onErrorDownload(name, st.error);
            return;
        }

        // Only the last path segment names the cache file, so two URLs ending in the same name
        // write to the same file.
        string filename = Path.GetFileName(name);
        File.WriteAllBytes(Path.Combine(CacheFolder, filename), st.result);
        // This runs after the write, so a write that throws leaves the URL queued.
        downloadFiles.Remove(name);
        if(onProgress != null)
            onProgress(filename, total > 0 ? 1f - (float)downloadFiles.Count / total : 1f);
        if(onCompleteDownload != null)
            onCompleteDownload(filename);
        DownloadNext();
    }

    public bool MergeConfigIndexFile(string dst, string src) { return ResIdxToolkit.MergeConfigIndexFile(dst, src); }
    public bool MergeAssetMapFile(string dst, string src) { return ResIdxToolkit.MergeAssetMapFile(dst, src); }
    public bool MergeBundleMapFile(string dst, string src) { return ResIdxToolkit.MergeBundleMapFile(dst, src); }
    public bool MergeBundleMetFile(string dst, string src) { return ResIdxToolkit.MergeBundleMetFile(dst, src); }
}
} // namespace Horizon.Resource
