namespace Horizon.Resource
{
/// <summary>
/// Result handed to a ResLoadCallback. status holds one of the ST_ constants. ResLoader fills
/// resloaderStatus only with ST_RESLOADER_NOT_READY and res_path only with ST_OK.
/// </summary>
public class ResLoadStatus
{
    // OK
    public const int ST_OK = 0;

    // ResLoader is not ready, this status usually indicate that ResLoader
    // has not been prepared, you could check the ResLoader.Status to findout
    // what's happened
    public const int ST_RESLOADER_NOT_READY = 1;

    // Unknown resource name, this error means that the resource file name is
    // not in the index. it is an illegal resource name.
    public const int ST_UNKNOWN_RES = 2;

    // Resource file not exists
    public const int ST_RES_NOT_EXIST = 3;

    // error occurred while downloading
    public const int ST_DOWNLOAD_ERROR = 4;
    public DownloadException downloadError;

    // error occurred while uncompressing the file
    public const int ST_UNCOMPRESS_ERROR = 5;

    // the requested resource name is null or empty
    public const int ST_ILLEAGAL_NAME = 6;
    // detailed status of ResLoader
    public int resloaderStatus;

    // current status
    public int status;

    // the path of resource file, even almost all of them are in the cache folder,
    // the local path can also be specified by another argument which indicates
    // the local resource folder(i.e. the path of asset bundles in the streaming folder)
    // this variable only available while status equals ST_OK
    public string res_path = string.Empty;
}

} // namespace Horizon.Resource
