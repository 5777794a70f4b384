/// <summary>
/// A download request, sent to the host as JSON to start, pause or delete a download.
/// </summary>
public class DownloadData
{
    public string res_id;
    public int type;
    public string title;
    public string icon_url;
    public string download_url;
    public string size;
    public int duration;
    public string package_name;
    public string versioncode;
    public int is_panorama;
    public int video_dimension;
}

/// <summary>
/// Progress of one running download, from the host's JSON array; download_progress is a
/// percentage 0-100.
/// </summary>
public class DownloadingData
{
    public string res_id;
    public int type;
    public string title;
    public string icon_url;
    public string download_url;
    public string package_name;
    public string size;
    public string current_size;
    public int download_progress;
    public int download_status;
}

/// <summary>
/// One finished download in the host's list; file_path is where it is stored.
/// </summary>
public class DownloadedData
{
    public string res_id;
    public int type;
    public string title;
    public string icon_url;
    public string download_url;
    public string file_path;
    public string size;
    public int duration;
    public string package_name;
    public string versioncode;
    public int is_panorama;
    public int video_dimension;
    public int is4k;
}

/// <summary>
/// Sent by the host when one download completes.
/// </summary>
public class DownLoadCompletedData
{
    public string res_id;
    public int type;
}

/// <summary>
/// One video file on the device, from the host's JSON array.
/// </summary>
public class LocalVideoData
{
    public string name;
    public string path;
    public string thumbPath;
    public string size;
    public long length;
    public long lastModify;
}
