/// <summary>
/// Pairs a video quality with an integer bit value.
/// </summary>
public class VideoSliceQuality
{
    public VideoQuality mQuality;

    public int mBits;
}
