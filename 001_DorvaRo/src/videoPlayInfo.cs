/// <summary>
/// Data holders for a video's play info: a video id, a sequence index, and quality entries.
/// </summary>
public class VideoQualityInfo
{
    private string m_hdId;
    private string m_hdType;
    private string m_playUrl;
    private int m_vido3dType;
    private string m_downloadUrl;
    private string m_fileSize;
}

public class videoPlayInfo
{

    public int m_vid;
    public int m_seqIndex;
    public VideoQualityInfo[] m_qualitys;
}
