/// <summary>
/// Plain data holders for video albums: one entry, and an array of them.
/// </summary>
public class VideoAlbumInfo
{
    public int m_vid;
    public string m_name;
    public int m_index;
}

public class VideoAlbumList
{
    public VideoAlbumInfo[] m_albums;
}
