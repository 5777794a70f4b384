// Stand-in for the Unity engine (UnityEngine.Resources): assets the host registers, or image/text files under Resources.folder.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace UnityEngine
{
    /// <summary>The bytes and text of a file asset.</summary>
    public class TextAsset : Object
    {
        readonly byte[] m_Bytes;

        public TextAsset() : this(new byte[0]) { }

        public TextAsset(string text) : this(Encoding.UTF8.GetBytes(text ?? "")) { }

        internal TextAsset(byte[] bytes) { m_Bytes = bytes; }

        public byte[] bytes { get { return m_Bytes; } }

        public string text { get { return Encoding.UTF8.GetString(m_Bytes); } }

        public override string ToString() { return text; }
    }

    /// <summary>
    /// Host API: Resources.folder (the folder standing for the project's Resources folders) and
    /// Resources.Register(path, asset). Load(path) answers a registered asset, else a file "path.*" in the folder:
    /// .png/.jpg/.jpeg as Texture2D, anything else as TextAsset; null when absent or not of the asked type.
    /// </summary>
    public static class Resources
    {
        static readonly Dictionary<string, Object> s_Registered = new Dictionary<string, Object>();

        public static string folder { get; set; } = Path.Combine(Application.dataPath, "Resources");

        /// <summary>Makes asset answer Resources.Load(path). A GameObject is taken out of the scene (it becomes a prefab).</summary>
        public static void Register(string path, Object asset)
        {
            GameObject go = asset as GameObject;
            if ((object)go != null) EngineHost.RemoveFromScene(go);
            s_Registered[path] = asset;
        }

        public static void Clear() { s_Registered.Clear(); }

        public static Object Load(string path) { return Load(path, typeof(Object)); }

        public static T Load<T>(string path) where T : Object { return (T)Load(path, typeof(T)); }

        public static Object Load(string path, Type systemTypeInstance)
        {
            if (path == null) return null;
            Object asset;
            if (!s_Registered.TryGetValue(path, out asset) || asset == null) asset = LoadFile(path, systemTypeInstance);
            return asset != null && systemTypeInstance.IsInstanceOfType(asset) ? asset : null;
        }

        static Object LoadFile(string path, Type type)
        {
            string dir = Path.Combine(folder, Path.GetDirectoryName(path) ?? "");
            string name = Path.GetFileName(path);
            if (!Directory.Exists(dir)) return null;
            foreach (string file in Directory.GetFiles(dir, name + ".*"))
            {
                if (Path.GetFileNameWithoutExtension(file) != name || file.EndsWith(".meta")) continue;
                string ext = Path.GetExtension(file).ToLowerInvariant();
                bool image = ext == ".png" || ext == ".jpg" || ext == ".jpeg";
                Object asset;
                if (image)
                {
                    Texture2D tex = new Texture2D(2, 2);
                    tex.LoadImage(File.ReadAllBytes(file));
                    asset = tex;
                }
                else asset = new TextAsset(File.ReadAllBytes(file));
                if (!type.IsInstanceOfType(asset)) continue;
                asset.name = name;
                return asset;
            }
            return null;
        }

        /// <summary>Nothing to free here; the operation is done at once.</summary>
        public static AsyncOperation UnloadUnusedAssets() { return new AsyncOperation(true); }
    }
}
