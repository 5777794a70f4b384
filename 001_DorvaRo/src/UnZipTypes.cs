/// <summary>
/// How an OTA pack is fetched: with or without resume (Range requests), and whether the loading
/// view is shown meanwhile. UnZip marks the unpack step, which also shows the loading view.
/// </summary>
public enum OTADownloaderType
{
    NormalEnableResume,
    PckEnableResume,
    NormalEnableResume_Showloading,
    PckEnableResume_Showloading,
    Pck_Showloading,
    UnZip,
}

/// <summary>
/// Archive format handled by an unpack worker.
/// </summary>
public enum UnZipType
{
    SevenZip,
    Zip,
}

/// <summary>
/// Threading of an unpack request; ONE runs the packs one at a time.
/// </summary>
public enum ZipThreadType
{
    ONE,
}
