using System.Collections.Generic;

/// <summary>
/// A playable online title decoded by VideoDataUtils.DecodeDetail / DecodePanoramaDetail: one album
/// per definition, each holding its episodes.
/// </summary>
public class OLVideoDetail
{
    public int Id;
    public string Name;
    public string MovieTypeId;
    public int TotalSet;
    public string hpic;
    public Video3DType video3DType;
    /// <summary>Set for panorama titles.</summary>
    public bool isPano;
    public List<AlbumData> Albums = new List<AlbumData>();
}

/// <summary>
/// The episodes of one definition (HdType such as "720" or "4k").
/// </summary>
public class AlbumData
{
    public int AlbumId;
    public string HdType;
    public int SetCount;
    public List<VideosData> VideoDatas = new List<VideosData>();
}

/// <summary>
/// One episode. PlayUrl is the slice path when IsSlice, otherwise the plain play url; Start and End
/// are the opening/ending marks of the episode.
/// </summary>
public class VideosData
{
    public bool IsSlice;
    public int Id;
    public int Seq;
    public string Title;
    public string PlayUrl;
    public int Start;
    public int End;
}

/// <summary>
/// A local file to play. sourceType 1 marks a source that is played with the CPU decoder.
/// </summary>
public class LocalVideoDetail
{
    public string name;
    public string videoPath;
    public int sourceType;
    public Video3DType video3Dtype = Video3DType.Video2D;
    public VideoModelType videoModelType = VideoModelType.Mode_Rect;
}

/// <summary>
/// A live stream: its room, status (RoomStatus 2 or above means the stream cannot be played), 3D
/// layout and one url per definition.
/// </summary>
public class LiveSteamInfo
{
    public int RoomId;
    public int RoomStatus;
    public int SteamStatus;
    public Video3DType Is3D;
    public List<LiveSteamQuality> QualityList = new List<LiveSteamQuality>();
}

public class LiveSteamQuality
{
    public string Quality;
    public string SteamUrl;
}
