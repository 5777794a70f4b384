/// <summary>
/// The fly-screen (LAN) device currently chosen on the local page: its address (ip) and the
/// port of its web server, used to build the resource urls.
/// </summary>
public static class FlyScreenDeviceList
{
    public static string CurrentDeviceIP;
    public static string CurrentDeviceport;
}
