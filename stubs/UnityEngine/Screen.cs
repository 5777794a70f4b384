// Stand-in for the Unity engine (UnityEngine.Screen, SleepTimeout, SystemInfo): device values kept; the host may set them.
namespace UnityEngine
{
    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
        public const int SystemSetting = -2;
    }

    public static class Screen
    {
        public static int width { get; private set; } = 1920;
        public static int height { get; private set; } = 1080;
        public static bool fullScreen { get; set; } = true;
        public static float dpi { get; set; } = 320f;
        public static int sleepTimeout { get; set; } = SleepTimeout.SystemSetting;

        public static void SetResolution(int width, int height, bool fullscreen)
        {
            Screen.width = width;
            Screen.height = height;
            fullScreen = fullscreen;
        }
    }

    // Read-only in the engine; settable here so the host can describe the device.
    public static class SystemInfo
    {
        public static string deviceModel { get; set; } = "Generic Android Device";
        public static string deviceName { get; set; } = "device";
        public static string deviceUniqueIdentifier { get; set; } = "00000000000000000000000000000000";
        public static string operatingSystem { get; set; } = "Android OS";
        public static string graphicsDeviceName { get; set; } = "Generic GPU";
        public static int graphicsMemorySize { get; set; } = 512;
        public static int systemMemorySize { get; set; } = 2048;
        public static int processorCount { get; set; } = 4;
    }
}
