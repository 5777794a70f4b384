using DorvaRo;

/// <summary>
/// Video player view data.
/// </summary>
public class VideoPlayerVO : BaseViewVO
{

}
