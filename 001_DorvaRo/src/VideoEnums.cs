/// <summary>
/// Stereo layout of a video frame. Video2D..VideoUD3D are 0..2: the player menu casts its nodes
/// 0..2 to this type and the server's is_3d value is cast to it directly.
/// </summary>
public enum Video3DType
{
    Video2D = 0,
    VideoLR3D = 1,
    VideoUD3D = 2,
    /// <summary>Stereo split switched off on the panorama screen.</summary>
    VideoOff = 3,
    /// <summary>Left-right 3D shown without halving the width.</summary>
    VideoLR3DNoZoom = 4,
}

/// <summary>
/// Shape the video is projected on. Stored in play history as an int, where 1 (Rect) marks a flat
/// video and any other value a panorama.
/// </summary>
public enum VideoModelType
{
    Mode_Rect = 1,
    Mode_Sphere360 = 2,
    Mode_Sphere180 = 3,
    Mode_Box = 4,
}

/// <summary>
/// Definition levels. The quality menu maps its nodes 1..6 to (VideoQuality)(7 - i), so QAuto..Q4K
/// are 1..6.
/// </summary>
public enum VideoQuality
{
    None = 0,
    QAuto = 1,
    Q240P = 2,
    Q480P = 3,
    Q720P = 4,
    Q1080P = 5,
    Q4K = 6,
}

/// <summary>
/// Screen brightness presets; the value indexes VideoDataUtils.BrightnessValue {0,255,150,74} and
/// the menu nodes 1..3.
/// </summary>
public enum VideoBrightness
{
    Normal = 0,
    Bright = 1,
    Soft = 2,
    Dark = 3,
}

/// <summary>
/// Screen size presets of the player's left menu, nodes 1..3.
/// </summary>
public enum VideoScreenSize
{
    None = 0,
    Small = 1,
    Middle = 2,
    Large = 3,
}

/// <summary>
/// Subtitle source of the player.
/// </summary>
public enum VideoSubtitleType
{
    None = 0,
    Inner = 1,
    Outer = 2,
}

/// <summary>
/// Player tips. Loading..BatteryLow index the views' m_Tips lists (Loading is m_Tips[0]); None,
/// HidLoading and anything from Max (End in the panorama view) upward show no tip of their own.
/// </summary>
public enum VideoTipsType
{
    None = -1,
    Loading = 0,
    PauseState = 1,
    PlayContinue = 2,
    ChangeQuality = 3,
    NoWifi = 4,
    NoNetwork = 5,
    PlayAutoNext = 6,
    ToHot = 7,
    LockView = 8,
    UnlockView = 9,
    BatteryLow = 10,
    /// <summary>Hides the Loading tip only.</summary>
    HidLoading = 11,
    Max = 12,
    End = Max,
    LiveSteamError = 13,
}

/// <summary>
/// Scene behind the flat player. The scene menu casts its nodes 1..4 to this type and the value
/// indexes VideoPlayerManager.m_TheatreTextures; a stored 0 means nothing was chosen yet.
/// </summary>
public enum TheaterModeType
{
    AutoGray = 0,
    BigScreen = 1,
    Theater = 2,
    HomeTheater = 3,
    LockBlack = 4,
}

/// <summary>
/// Play state reported by the video player managers.
/// </summary>
public enum VideoPlayStatus
{
    None = 0,
    LoadingDetail,
    LoadDetailFailed,
    HistoryReady,
    Preparing,
    Start,
    Playing,
    Paused,
    End,
    Failed,
}
