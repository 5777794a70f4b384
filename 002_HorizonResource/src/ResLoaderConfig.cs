using Horizon.Net;

namespace Horizon.Resource
{

/// <summary>
/// ResLoader.Start replaces empty strings with defaults: "index.txt", "res" under streaming assets,
/// and "res" under the persistent data path.
/// </summary>
public class ResLoaderConfig
{
    // the path of the local res directory
    public string local_res_url = string.Empty;

    // the cache folder to store the updated files downloaded from the remote server
    public string cache_folder = string.Empty;

    // to which the remote files are indexed, this index file is remotely mutable
    public string config_index_file = string.Empty;

    // decompress task limit
    public int decompress_task_limit;

    // the downloader config
    public DownloadMgrConfig download_mgr_conf  = new DownloadMgrConfig();
}

} // namespace Horizon.Resource
