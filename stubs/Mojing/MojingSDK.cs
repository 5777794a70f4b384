// Stand-in for the VR head SDK's native bridge (global class MojingSDK): a device with no sensors; calls keep their values and return them.
using System.Collections.Generic;

public static class MojingSDK
{
    // The overlay last set for each eye (1 = left, 2 = right).
    public struct Overlay
    {
        public int textureId;
        public float width;
        public float height;
        public float distance;
    }

    public static readonly Dictionary<int, Overlay> Overlays = new Dictionary<int, Overlay>();
    public static readonly List<string> AppEvents = new List<string>();

    // Host settings: the lens field of view and the JSON GetGlassInfo answers.
    public static float GlassesFOV = 96f;
    public static string GlassInfoJson =
        "{\"ClassName\":\"GlassInfo\",\"ReleaseDate\":\"\"," +
        "\"Manufacturer\":{\"ID\":0,\"URL\":\"\",\"Display\":\"Generic\"}," +
        "\"Product\":{\"ID\":0,\"URL\":\"\",\"Display\":\"Generic\"}," +
        "\"Glass\":{\"ID\":0,\"URL\":\"\",\"Display\":\"Generic\"}}";

    public static int ResetSensorOrientationCount { get; private set; }

    public static void Unity_SetOverlay3D(int eye, int textureId, float width, float height, float distance)
    {
        Overlays[eye] = new Overlay { textureId = textureId, width = width, height = height, distance = distance };
    }

    public static float Unity_GetGlassesFOV()
    {
        return GlassesFOV;
    }

    public static void Unity_ResetSensorOrientation()
    {
        ResetSensorOrientationCount++;
    }

    public static void Unity_AppSetEvent(string eventName, string eventChannelID, string eventInName, float eventInData, string eventOutName, float eventOutData)
    {
        AppEvents.Add(eventName);
    }

    // The lens description for a glasses key, as JSON {ClassName, ReleaseDate, Manufacturer, Product, Glass}.
    public static string GetGlassInfo(string glassesKey, string language)
    {
        return GlassInfoJson;
    }
}
