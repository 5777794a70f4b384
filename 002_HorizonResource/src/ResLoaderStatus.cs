using Horizon.Net;

namespace Horizon.Resource
{
/// <summary>
/// Error codes are negative. ResLoader.IsError tests Status &lt; 0, so new errors must stay below
/// zero.
/// </summary>
public class ResLoaderStatus
{
    // ready
    public const int ST_READY = 0;

    // preparing...
    public const int ST_PREPARE = 1;

    // indicates an error occurred while downloading the index config file
    public const int ST_ERROR_DOWNLOAD_INDEX_FAILED = -1;

    // indicates the downloading process of the index config file was cancelled
    public const int ST_ERROR_DOWNLOAD_INDEX_CANCELLED = -2;
}

} // namespace Horizon.Resource
