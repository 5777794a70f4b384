// Stand-in for the Unity engine (UnityEngine.LayerMask): a fixed table of the project's layer names.
using System.Collections.Generic;

namespace UnityEngine
{
    public struct LayerMask
    {
        // The engine's built-in layers plus the user layers the scripts name.
        static readonly Dictionary<string, int> layers = new Dictionary<string, int>
        {
            { "Default", 0 },
            { "TransparentFX", 1 },
            { "Ignore Raycast", 2 },
            { "Water", 4 },
            { "UI", 5 },
            { "layer_left", 8 },
            { "layer_right", 9 },
            { "NoRender", 10 },
        };

        int m_Mask;

        public int value { get { return m_Mask; } set { m_Mask = value; } }

        public static implicit operator int(LayerMask mask) { return mask.m_Mask; }
        public static implicit operator LayerMask(int intVal) { LayerMask m; m.m_Mask = intVal; return m; }

        // -1 for a name that is not a layer, like the engine.
        public static int NameToLayer(string layerName)
        {
            int layer;
            if (layerName != null && layers.TryGetValue(layerName, out layer)) return layer;
            return -1;
        }

        public static string LayerToName(int layer)
        {
            foreach (KeyValuePair<string, int> pair in layers)
                if (pair.Value == layer) return pair.Key;
            return "";
        }

        public static int GetMask(params string[] layerNames)
        {
            int mask = 0;
            if (layerNames == null) return 0;
            foreach (string name in layerNames)
            {
                int layer = NameToLayer(name);
                if (layer != -1) mask |= 1 << layer;
            }
            return mask;
        }
    }
}
