// Stand-in for the Unity engine (UnityEngine.Light, RenderSettings, LightmapSettings, LightmapData): values kept; nothing lit.
namespace UnityEngine
{
    public class Light : Behaviour
    {
        public float intensity { get; set; } = 1f;
        public Color color { get; set; } = Color.white;
        public float range { get; set; } = 10f;
        public int cullingMask { get; set; } = -1;
    }

    public static class RenderSettings
    {
        public static Color ambientLight { get; set; } = new Color(0.2f, 0.2f, 0.2f, 1f);
        public static bool fog { get; set; }
        public static Material skybox { get; set; }
    }

    public static class LightmapSettings
    {
        public static LightmapData[] lightmaps { get; set; } = new LightmapData[0];
    }

    // The old lightmap pair: near (directional) and far (colour) maps.
    public class LightmapData
    {
        public Texture2D lightmapNear { get; set; }
        public Texture2D lightmapFar { get; set; }
    }
}
