/// <summary>
/// Network kind reported by the host as an int: 0 none, 1-3 mobile generations, 4 Wi-Fi.
/// </summary>
public enum NetworkType
{
    None = 0,
    SecondG = 1,
    ThirdG = 2,
    ForthG = 3,
    Wifi = 4,
}

/// <summary>
/// Wi-Fi signal level from the host; a level above Better is shown as the best signal.
/// </summary>
public enum WifiLevel
{
    Bad = 0,
    Good = 1,
    Better = 2,
}

/// <summary>
/// Firmware part, passed to and from the host as its int value (0 MCU, 1 BLE).
/// </summary>
public enum FirewareType
{
    MCU = 0,
    BLE = 1,
}

public enum FirewareUpgradeMode
{
    Forced = 0,
    Unforced = 1,
}

/// <summary>
/// Progress of a firmware upgrade; Null (the default) means none is running.
/// </summary>
public enum UpgradeStatus
{
    Null = 0,
    Uploading = 1,
    Uplaoded = 2,
    Upgrading = 3,
    Upgraded = 4,
}

/// <summary>
/// Kind of a history record; also the value passed to the host and to the HistoryData constructor
/// (0 local file, 1 online video).
/// </summary>
public enum HistoryDataType
{
    Local = 0,
    Online = 1,
}

/// <summary>
/// Download state of a resource as the host reports it (1 not downloaded).
/// </summary>
public enum DownloadStateType
{
    Null = 0,
    Unload = 1,
    Downloading = 2,
    Downloaded = 3,
}

/// <summary>
/// Download and install state of a game package as the host reports it (0 not downloaded).
/// </summary>
public enum GameDownloadStateType
{
    Unload = 0,
    Downloading = 1,
    Unzip = 2,
    Install = 3,
    Update = 4,
    Play = 5,
}

/// <summary>
/// Picture layout of a local video as the host detects it. Flat layouts are below 8; values from 8
/// up are panoramas and open the panorama player.
/// </summary>
public enum LocalVideoType
{
    MJVideoPictureTypeSingle = 0,
    MJVideoPictureTypeSideBySide = 1,
    MJVideoPictureTypeStacked = 2,
    MJVideoPictureTypePanorama360 = 8,
    MJVideoPictureTypePanorama360Cube = 9,
    MJVideoPictureTypePanorama3603DSide = 10,
    MJVideoPictureTypePanorama3603DStacked = 11,
    MJVideoPictureTypePanorama1803DSide = 12,
}

/// <summary>
/// Answer to a purchase check (0 purchased, 1 not purchased).
/// </summary>
public enum PurchasedStatus
{
    Purchased = 0,
    NonPuchased = 1,
    Failed = 2,
}

/// <summary>
/// Result of a payment; only Succeed unlocks the resource.
/// </summary>
public enum PurchaseResultStatus
{
    Succeed = 0,
    Purchased = 1,
    Failed = 2,
    MagicBeansInsufficient = 3,
    MagicTokensInsufficient = 4,
}

/// <summary>
/// Error raised by the host while casting from a fly-screen device.
/// </summary>
public enum FlyScreenExceptionType
{
    FLY_SCREEN_LOGIN_FAIL = 0,
    FLY_SCREEN_LOGIN_PASSWORD_ERROR = 1,
    FLY_SCREEN_LOGIN_DEVICE_CONNECTED = 2,
    FLY_SCREEN_LOGIN_METHOD_NOTSUPPORTED = 3,
    FLY_SCREEN_LOGIN_VERSION_NOTMATCHED = 4,
    FLY_SCREEN_DEVICE_DISCONNECT = 5,
    FLY_SCREEN_RESOURCE_FAIL = 6,
    FLY_SCREEN_RESOURCE_FAIL_NOTLOGIN = 7,
}
