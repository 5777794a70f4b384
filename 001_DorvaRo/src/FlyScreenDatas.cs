/// <summary>
/// A fly-screen (casting) device found on the network, from the host's JSON array.
/// </summary>
public class FlyScreenDevice
{
    public string id;
    public string name;
    public string ip;
}

/// <summary>
/// A file or folder shared by a fly-screen device; uri is relative to the device URL and bDir
/// tells whether it is a folder.
/// </summary>
public class FlyScreenDeviceResource
{
    public string name;
    public string uri;
    public string md5Sum;
    public string bDir;
}
