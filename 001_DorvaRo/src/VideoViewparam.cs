/// <summary>
/// Extra start data handed with a video to the players: the stereo layout and projection (null
/// leaves the player's own choice), the episode to play, and what the play report tells of where
/// the video was opened (detail url, page type, position).
/// </summary>
public class VideoViewparam
{
    /// <summary>
    /// A fresh parameter with nothing set.
    /// </summary>
    public static VideoViewparam NoneValue
    {
        get { return new VideoViewparam(); }
    }

    public Video3DType? mVideo3DType;
    public VideoModelType? _videoModelType;
    public int? mPlaySet;

    public string detailUrl = string.Empty;
    public string pageType = string.Empty;
    public int mTpos;

    public void SetReportData(string detailUrl, string pageType, int tpos)
    {
        this.detailUrl = detailUrl;
        this.pageType = pageType;
        this.mTpos = tpos;
    }

    /// <summary>
    /// Sets the stereo layout from a local video type (LocalVideoType as int).
    /// </summary>
    public void Set3DType(int localVideoType)
    {
        mVideo3DType = VideoDataUtils.GetVideo3DTypeEnum(localVideoType);
    }

    /// <summary>
    /// Sets the projection from a local video type (LocalVideoType as int).
    /// </summary>
    public void SetVideoModelType(int localVideoType)
    {
        _videoModelType = VideoDataUtils.GetVideoModelTypeEnum((LocalVideoType)localVideoType);
    }
}
