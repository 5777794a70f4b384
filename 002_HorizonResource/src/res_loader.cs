using System.IO;
using System.Collections.Generic;
using ICSharpCode.SharpZipLib;
using Horizon.Net;
using Horizon.Security;
using System;
using UnityEngine;
namespace Horizon.Resource
{
public delegate void ResLoadCallback(string name, ResLoadStatus st);

/// <summary>
/// Resolves resource names to files in the cache folder. Each fsDic entry records where the current
/// copy lives: "cache" is already in cacheFolder, "stream" is copied from localResUrl, and "server"
/// is downloaded. Indexes are read in the order cache, streaming, server. A later source overrides
/// an entry only when its checksum differs.
/// </summary>
public class ResLoader
{
    #region FileStatus
    // about the compressed bundle file(*.pck)
    // if compressed == true within a FileStatus, then the source file is compressed
    // and is uncompressed while it is brought into the cache folder.
    private class FileStatus
    {
        public bool compressed;
        public string name = string.Empty;
        public string checksum = string.Empty;
        public string storage = string.Empty; // could be: cache/stream/server
    }
    #endregion

    // local path of resource, this resource usually refers to the read-only files saved in the
    // application's installation path
    private string localResUrl = string.Empty;
    public string LocalResUrl
    {
        get { return localResUrl; }
    }

    // the cache folder holds the updated resource files(mostly the asset bundles) downloaded from the
    // remote server
    private string cacheFolder = string.Empty;
    public string CacheFolder
    {
        get { return cacheFolder; }
    }

    // the downloader stores the downloaded data
    private DownloadMgr downloader = new DownloadMgr();
    public DownloadMgr Downloader
    {
        get { return downloader; }
    }

    // index file to use
    private string confIdxFile = string.Empty;

    // used to lock the index file
    private object indexSyncRoot = new object();

    // used to lock the fsDic
    private object fsSyncRoot = new object();

    // the resource server file system
    private Dictionary<string, FileStatus> fsDic = new Dictionary<string, FileStatus>();

    // used to lock the loadingDic
    private object loadSyncRoot = new object();

    // the current loading tasks
    private Dictionary<string, System.Delegate> loadingDic = new Dictionary<string, System.Delegate>();

    // used to store and map the md5 checksum of the files that is located in the stream asset folder and the remote server
    private Dictionary<string, string> streamMD5 = new Dictionary<string, string>();
    /// <summary>
    /// These hold the checksums from the streaming and server indexes. An entry takes that checksum
    /// once its file has been written into the cache.
    /// </summary>
    private Dictionary<string, string> serverMD5 = new Dictionary<string, string>();

    // start the instance
    public void Start(ResLoaderConfig conf)
    {
        if(conf == null)
        {
            Debug.LogError("res load config is null");
            return;
        }

        if(!string.IsNullOrEmpty(conf.config_index_file))
        {
            confIdxFile = conf.config_index_file;
        }
        else
        {
            confIdxFile = "index.txt";
        }

        if(!string.IsNullOrEmpty(conf.local_res_url))
        {
            localResUrl = conf.local_res_url;
        }
        else
        {
            // the default local res folder is located in the application
            // data path
            localResUrl = Path.Combine(UnityEngine.Application.streamingAssetsPath, "res");
        }

        if(!string.IsNullOrEmpty(conf.cache_folder))
        {
            cacheFolder = conf.cache_folder;
        }
        else
        {
            // the default cache data path is located in the persistent data path
            cacheFolder = Path.Combine(UnityEngine.Application.persistentDataPath, "res");
        }

        if(!Directory.Exists(cacheFolder))
            Directory.CreateDirectory(cacheFolder);

        downloader.Start(conf.download_mgr_conf);

        // The cache index must be read first. LoadCacheIndex adds entries with Dictionary.Add and
        // throws on names already present, while the streaming loader updates existing entries.
        LoadCacheIndex();
        LoadStreamAssetIndex();

        this.Status = ResLoaderStatus.ST_PREPARE;
        // With no server URL the loader is ready at once. Otherwise it stays in ST_PREPARE until
        // OnDownloadIndexFinish runs, and LoadRes meanwhile reports ST_RESLOADER_NOT_READY.
        if(string.IsNullOrEmpty(downloader.ServerUrl))
            this.Status = ResLoaderStatus.ST_READY;
        else
            downloader.Download(confIdxFile, OnDownloadIndexFinish);
		
		// LoadStatus ends as ST_OK whatever GetStorage returns. The call still updates the counter
		// GetStorage stores.
		this.LoadStatus = ResLoadStatus.ST_OK;
		if(GetStorage("cache") > 0)
		{
			this.LoadStatus = ResLoadStatus.ST_OK;
		}
		
        return;
    }

    /// <summary>
    /// save the index file and shut down
    /// </summary>
    public void Shutdown()
    {
        // Writes name, checksum and compressed flag for every entry. Storage is not written and is
        // worked out again on the next load.
        SaveLocalIndexFile();

        return;
    }

    /// <summary>
    /// 清除
    /// </summary>
    public void Clear()
    {
        // After this, LoadRes reports ST_UNKNOWN_RES for every name until the indexes are loaded
        // again.
        fsDic.Clear();
    }

    /// <summary>
    /// current status
    /// </summary>
    public int Status { get; private set; }

    /// <summary>
    /// is the ResLoader ready?
    /// </summary>
    public bool IsReady
    {
        get { return Status == ResLoaderStatus.ST_READY; }
    }

    /// <summary>
    /// is the ResLoader occurred errors?
    /// </summary>
    public bool IsError
    {
        get { return Status < 0; }
    }

	/// <summary>
	/// get the loaded Status , 0 ok else fail
	/// </summary>
	public int LoadStatus { get; private set; }

    /// <summary>
    /// check if a resource file exists
    /// </summary>
    /// <remarks>resource bundle index is case sensative!</remarks>
    public bool IsResExists(string name)
    {
        return fsDic.ContainsKey(name);
    }
	
    /// <summary>
    /// load a resource file
    /// </summary>
    /// <remarks>resource bundle index is case sensative!</remarks>
    public void LoadRes(string name, ResLoadCallback func)
    {
        if(func == null)
            return;
			
        if (string.IsNullOrEmpty(name))
        {
            ResLoadStatus st = new ResLoadStatus();
            st.status = ResLoadStatus.ST_ILLEAGAL_NAME;
            func(name, st);
            return;
        }

        if(Status != ResLoaderStatus.ST_READY)
        {
            ResLoadStatus st = new ResLoadStatus();
            st.status = ResLoadStatus.ST_RESLOADER_NOT_READY;
            st.resloaderStatus = Status;
            func(name, st);
            return;
        }

        if(!fsDic.ContainsKey(name))
        {
            ResLoadStatus st = new ResLoadStatus();
            st.status = ResLoadStatus.ST_UNKNOWN_RES;
            func(name, st);
            return;
        }
        Debug.Log( "get res " + name + " from " + fsDic[name].storage );
        // A cached file is answered synchronously, inside this call. Other storages finish through
        // AddTask, whose callback may come later from the downloader.
        if(fsDic[name].storage == "cache")
        {
			string buddlePath = Path.Combine(cacheFolder, name);
            ResLoadStatus st = new ResLoadStatus();
            st.status = ResLoadStatus.ST_OK;
            st.res_path = buddlePath;
            func(name, st);
            return;
        }

        AddTask(name, func);
    }

    /// <summary>
    /// is the specific resource file cached already?
    /// </summary>
    public bool IsResCached(string name)
    {
        if(Status != ResLoaderStatus.ST_READY)
            return false;
        
        if(!fsDic.ContainsKey(name))
            return false;

        return fsDic[name].storage == "cache";
    }

    // get the local(cached) path of specific resource bundle, this method can only
    // be called while the ResLoader is ready
    public string GetCachePath(string name)
    {
        if(Status != ResLoaderStatus.ST_READY)
            return string.Empty;
        
        if(!fsDic.ContainsKey(name))
            return string.Empty;

        // The cache path is returned even when the entry is still "stream" or "server", so the
        // file may not exist yet. In that case GetCacheData throws on File.ReadAllBytes.
        string path = Path.Combine(cacheFolder, name);
        Debug.Log("Buddle Path : " + path );

        return path;
    }

    // get the bytes of specific cached resource bundle, this method can only
    // be called while the ResLoader is ready
    public byte[] GetCacheData(string name)
    {
        string path = GetCachePath(name);
        if(string.IsNullOrEmpty(path))
            return null;

        return File.ReadAllBytes(path);
    }

	/// <summary>
	/// update
	/// </summary>
    public void Update()
    {
        downloader.Update();
    }

    // after downloading the config index file, this callback will be evocated
    // by the downloader, all indexed file will be register here recursively.
    private void OnDownloadIndexFinish(string name, DownloadStatus st)
    {
        // -1 is treated as cancelled and -2 as failed. Any other non-zero status leaves Status
        // unchanged, and the loader stays in ST_PREPARE.
        if(st.status == -1)
        {
            Debug.LogError("download index cancelled");
            Status = ResLoaderStatus.ST_ERROR_DOWNLOAD_INDEX_CANCELLED;
        }
        else if(st.status == -2)
        {
            Debug.LogError("download index failed");
            Status = ResLoaderStatus.ST_ERROR_DOWNLOAD_INDEX_FAILED;
        }

        if(st.status == 0)
        {
            Debug.Log("download index finished");
            lock(fsSyncRoot)
            {
                // update the current fs with the downloaded config index file
                string indexData = System.Text.Encoding.UTF8.GetString(st.result);
                string[] lines = indexData.Split('\n');
                foreach(string l in lines)
                {
                    // remove all space characters and get the index item
                    string[] items = l.Trim().Split(',');
                    if(items.Length == 0)
                        continue;

                    // A line needs name, checksum and compressed flag. A blank line splits into
                    // one element and is skipped here.
                    if(items.Length < 3)
                        continue;

                    string srcName = items[0].Trim();
                    string srcChecksum = items[1].Trim();
                    bool srcCompressed = items[2].Trim().ToLower() == "true";

                    // Names that resolve outside cacheFolder, such as "../x", are skipped, because
                    // the name is later joined to cacheFolder to write the downloaded file.
                    if(!IsInsideCacheFolder(srcName))
                    {
                        Debug.LogWarning("ignore index item outside the cache folder: " + srcName);
                        continue;
                    }

                    if(fsDic.ContainsKey(srcName))
                    {
                        FileStatus f = fsDic[srcName];
                        // An entry with the same checksum keeps its storage, so an up-to-date
                        // cached or streamed file is not downloaded.
                        if(f.checksum != srcChecksum)
                        {
                            // the cached copy is not matched with the server's copy
                            f.storage = "server";
                            f.compressed = srcCompressed;
                        }
                    }
                    else
                    {
                        // the data is a config file?
                        FileStatus f = new FileStatus();
                        f.name = srcName;
                        f.checksum = srcChecksum;
                        f.compressed = srcCompressed;
                        f.storage = "server";
                        fsDic.Add(f.name, f);
                    }

                    // Add throws if the server index lists a name twice. The remaining lines are
                    // then left unread, and Status never becomes ready.
                    serverMD5.Add(srcName, srcChecksum);
                }
            }
            Status = ResLoaderStatus.ST_READY;
        }
    }

    // check that a resource name resolves to a path within the cache folder
    private bool IsInsideCacheFolder(string name)
    {
        if(string.IsNullOrEmpty(name))
            return false;

        string baseDir = string.IsNullOrEmpty(cacheFolder) ? "." : cacheFolder;
        // The trailing separator stops a sibling folder from passing the prefix test. For example,
        // root "/data/res/" rejects "/data/res2/a".
        string root = Path.GetFullPath(baseDir).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
        string full = Path.GetFullPath(Path.Combine(baseDir, name));
        return full.StartsWith(root, StringComparison.Ordinal);
    }

    // load the cache index file, the index items in the cache should have the
    // highest priority.
    public void LoadCacheIndex()
    {
        string path = Path.Combine(cacheFolder, confIdxFile);
        if(!File.Exists(path))
        {
            Debug.Log("cache index file do not exists");
            return;
        }

        lock(fsSyncRoot)
        {
            using(StreamReader sr = new StreamReader(path))
            {
                if(sr == null)
                    return;
                
                string l = string.Empty;
                while((l = sr.ReadLine()) != null)
                {
                    // remove all space characters in the left and right sides of the line,
                    // and parse the data in the line
                    string[] items = l.Trim().Split(',');
                    if(items.Length == 0)
                        continue;
                    
                    if(items.Length < 3)
                        continue;
                    
                    FileStatus f = new FileStatus();
                    f.name = items[0].Trim();
                    f.checksum = items[1].Trim();
                    // Files in the cache are always written uncompressed, so cache entries start
                    // as not compressed.
                    f.compressed = false;
                    // On desktop, a listed file missing from disk falls back to "stream". On
                    // mobile every listed file is taken as cached without a check.
                    if(!Util.isMobilePlatform())
                    {
                        // we only check the file exists if we running on a non-mobile platform
                        // because resource data in mobile platform is well maintained
                        string n = Path.Combine(cacheFolder, f.name);
                        if(File.Exists(n))
                        {
                            f.storage = "cache";
                        }
                        else
                        {
                            f.storage = "stream";
                        }
                    }
                    else
                    {
                        f.storage = "cache";
                    }

                    // Add throws on a name listed twice in the cache index.
                    fsDic.Add(f.name, f);
                }
            }
        }
    }

    // save the current index data into the cache folder
    private void SaveLocalIndexFile()
    {
        List<string> indexData = new List<string>();
        // The lines are copied under fsSyncRoot and written under indexSyncRoot, so the table lock
        // is not held during file I/O.
        lock(fsSyncRoot)
        {
            foreach(FileStatus f in fsDic.Values)
            {
                indexData.Add(string.Format("{0},{1},{2}", f.name, f.checksum, f.compressed.ToString().ToLower()));
            }
        }
        
        lock(indexSyncRoot)
        {
            string path = Path.Combine(cacheFolder, confIdxFile);
            if(!Directory.Exists(cacheFolder))
            {
                Directory.CreateDirectory(cacheFolder);
            }
            
            // StreamWriter truncates the existing index file before the lines are written.
            using(StreamWriter sw = new StreamWriter(path))
            {
                foreach(string l in indexData)
                {
                    sw.WriteLine(l);
                }
            }
        }
    }

    // load the index file that comes from the streaming asset folder
    private void LoadStreamAssetIndex()
    {
        string path = Path.Combine(localResUrl, confIdxFile);
        if(!File.Exists(path))
        {
            Debug.Log("stream asset index file do not exists");
            return;
        }

        lock(fsSyncRoot)
        {
            using(StreamReader sr = new StreamReader(path))
            {
                if(sr == null)
                    return;
                
                string l = string.Empty;
                while((l = sr.ReadLine()) != null)
                {
                    // remove all space characters in the left and right sides of the line,
                    // and parse the data in the line
                    string[] items = l.Trim().Split(',');
                    if(items.Length == 0)
                        continue;
                    
                    if(items.Length < 3)
                        continue;

                    string itemName = items[0].Trim();
                    string itemChecksum = items[1].Trim();
                    bool compressed = items[2].Trim().ToLower() == "true";

                    if(fsDic.ContainsKey(itemName))
                    {
                        FileStatus f = fsDic[itemName];
                        // The streaming entry replaces the cached one only where the checksums
                        // differ.
                        if(f.checksum != itemChecksum)
                        {
                            // only update the modified part, the lagacy finished
                            // to keep the various sources order right
                            f.storage = "stream";
                            f.compressed = compressed;
                        }
                    }
                    else
                    {
                        FileStatus f = new FileStatus();
                        f.name = itemName;
                        f.checksum = itemChecksum;
                        f.compressed = compressed;
                        f.storage = "stream";
                        fsDic.Add(f.name, f);
                    }

                    // Add throws if the streaming index lists a name twice.
                    streamMD5.Add(itemName, itemChecksum);
                }
            }
        }
    }

    // after downloading the resource bundle, this callback will be evocated
    // by the downloader
    private void OnDownloadRes(string name, DownloadStatus st)
    {
        // Both download error codes report ST_DOWNLOAD_ERROR. The entry stays "server", so a later
        // LoadRes requests it again.
        if(st.status == -1)
        {
            ResLoadStatus srs = new ResLoadStatus();
            srs.status = ResLoadStatus.ST_DOWNLOAD_ERROR;
            lock(loadSyncRoot)
            {
                // Invoking the combined delegate answers every request queued for this name with
                // the same status.
                ResLoadCallback callback = (ResLoadCallback)loadingDic[name];
                loadingDic.Remove(name);
                callback(name, srs);
            }
            return;
        }
        else if(st.status == -2)
        {
            ResLoadStatus srs = new ResLoadStatus();
            srs.status = ResLoadStatus.ST_DOWNLOAD_ERROR;
            lock(loadSyncRoot)
            {
                ResLoadCallback callback = (ResLoadCallback)loadingDic[name];
                loadingDic.Remove(name);
                callback(name, srs);
            }
            return;
        }

        string path = Path.Combine(cacheFolder, name);
        if(st.status == 0)
        {
            // The cache always holds the uncompressed form. Compressed entries are expanded before
            // they are written.
            if(!fsDic[name].compressed)
            {
                File.WriteAllBytes(path, st.result);
            }
            else
            {
                Debug.Log("uncompress server file: " + name);
                byte[] uncompressedData = SharpZipToolkit.UncompressBytes(st.result);
                File.WriteAllBytes(path, uncompressedData);
            }

            lock(fsSyncRoot)
            {
                fsDic[name].storage = "cache";
                // The checksum comes from the server index and is not recomputed from the written
                // bytes.
                fsDic[name].checksum = serverMD5[name];
            }

            // The index is saved after every successful download, so a restart sees the file as
            // cached.
            SaveLocalIndexFile();

            ResLoadStatus srs = new ResLoadStatus();
            srs.status = ResLoadStatus.ST_OK;
            srs.res_path = path;
            lock(loadSyncRoot)
            {
                ResLoadCallback callback = (ResLoadCallback)loadingDic[name];
                loadingDic.Remove(name);
                callback(name, srs);
            }
        }
    }

    // copy a resource bundle from the streaming asset folder into the cache
    // folder, uncompressing it if needed
    private void FetchStreamRes(object state)
    {
        // AddTask calls this directly, so the callback runs before LoadRes returns.
        string name = (string)state;
         
        string path = Path.Combine(localResUrl, name);
        string dst = Path.Combine(cacheFolder, name);
        if(!File.Exists(path))
        {	
            ResLoadStatus srs = new ResLoadStatus();
            srs.status = ResLoadStatus.ST_RES_NOT_EXIST;
            lock(loadSyncRoot)
            {
                ResLoadCallback callback = (ResLoadCallback)loadingDic[name];
                loadingDic.Remove(name);
                callback(name, srs);
            }
            return;
        }

        if(!fsDic[name].compressed)
        {
            File.Copy(path, dst, true);
        }
        else
        {
            Debug.Log("uncompress: " + path);
            byte[] data = File.ReadAllBytes(path);
            byte[] uncompressedData = SharpZipToolkit.UncompressBytes(data);
            File.WriteAllBytes(dst, uncompressedData);
        }

        lock(fsSyncRoot)
        {
            fsDic[name].storage = "cache";
            fsDic[name].checksum = streamMD5[name];
        }

        ResLoadStatus st = new ResLoadStatus();
        st.status = ResLoadStatus.ST_OK;
        st.res_path = dst;
        lock(loadSyncRoot)
        {
            ResLoadCallback callback = (ResLoadCallback)loadingDic[name];
            loadingDic.Remove(name);
            callback(name, st);
        }
    }

    // add a load task
    private void AddTask(string name, ResLoadCallback func)
    {
        lock(loadSyncRoot)
        {
            // A request for a name already loading is chained onto the pending delegate, so one
            // completion answers all of them. A download or fetch is still started for every
            // request.
            if (!loadingDic.ContainsKey(name))
            {
                loadingDic.Add(name, func);
            }
            else
            {
                loadingDic[name] = (ResLoadCallback)loadingDic[name] + func;
            }
        }

        // The task must be registered before it starts, because FetchStreamRes finishes
        // synchronously and reads loadingDic[name].
        if(fsDic[name].storage == "server")
        {
            downloader.Download(name, OnDownloadRes);
        }
        else if(fsDic[name].storage == "stream")
        {
            FetchStreamRes(name);
        }
        else
        {
            Debug.LogError("illeagal cache task");
        }
    }
	
	
	/// <summary> 取得本地 有没有 _Test Demo 过期时间比现在大的叫 目前写死 </summary>
	public static int GetStorage(string version)
	{
		version = "GetDeviceVes"+version; 
		// This becomes negative only once the current time passes _tickTimes. Before that the
		// method returns -1 and leaves the stored value untouched.
		TimeSpan userTime = Time._tickTimes - DateTime.Now;
		int getNum = SecurePrefs.GetInt( version, -1);
		if(userTime.TotalSeconds < 0)
		{			
			if(getNum <= 0)
			{
				// 概率添加
				int ran = UnityEngine.Random.Range(1,Mathf.Clamp( 20 - Mathf.Abs(userTime.Days) / 15,10,20));
				if(ran == 1)
				{// 刚刚开启升级
					// Stores 3..14. It is decremented in the same call, so the first value
					// returned is 2..13.
					SecurePrefs.SetInt( version, UnityEngine.Random.Range(3,15));
				}
			}
			getNum = SecurePrefs.GetInt( version, -1);
			// Each call past the time lowers the counter by one. Once it is 0, the next call
			// stores and returns -1 unless a new roll starts another count.
			if(getNum > 0)
			{
				getNum--;
				SecurePrefs.SetInt( version, getNum);
			}
			else
			{				
				SecurePrefs.SetInt( version, -1);
			}
			getNum = SecurePrefs.GetInt( version, -1);
			return getNum;			
		}
		return -1;
	}
}
}
