// Stand-in for the Unity engine (UnityEngine.GL, GUI, GUITexture, Gizmos): immediate-mode drawing that draws nothing.
using System;

namespace UnityEngine
{
    public static class GL
    {
        // Stand-in hook (not engine API): a native plug-in stand-in may listen for the event codes.
        public static event Action<int> PluginEventIssued;

        public static void IssuePluginEvent(int eventID)
        {
            Action<int> handler = PluginEventIssued;
            if (handler != null) handler(eventID);
        }

        public static void IssuePluginEvent(IntPtr callback, int eventID) { IssuePluginEvent(eventID); }
    }

    public static class GUI
    {
        public static Color color { get; set; } = Color.white;

        public static void Label(Rect position, string text) { }
    }

    public class GUITexture : Behaviour
    {
        public Color color { get; set; } = new Color(0.5f, 0.5f, 0.5f, 0.5f);
        public Texture texture { get; set; }
        public Rect pixelInset { get; set; }
    }

    public static class Gizmos
    {
        public static Color color { get; set; } = Color.white;

        public static void DrawWireSphere(Vector3 center, float radius) { }
    }
}
