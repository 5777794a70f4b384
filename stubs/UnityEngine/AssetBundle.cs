// Stand-in for the Unity engine (UnityEngine.AssetBundle): a bundle file holds no engine assets here, so each asset asked for is a blank placeholder named after it.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public class AssetBundle : Object
    {
        readonly Dictionary<string, Object> loaded = new Dictionary<string, Object>();
        bool unloaded;

        // null when the file is missing, as in the engine.
        public static AssetBundle LoadFromFile(string path)
        {
            if (string.IsNullOrEmpty(path) || !File.Exists(path))
            {
                Debug.LogError("Unable to open archive file: " + path);
                return null;
            }
            // The file's contents are never read and only its existence is checked, unlike Unity,
            // which returns null for a file that is not a valid bundle.
            AssetBundle bundle = new AssetBundle();
            bundle.name = Path.GetFileName(path);
            return bundle;
        }

        // The same placeholder for the same name and type, until the bundle is unloaded.
        public Object LoadAsset(string name, Type type)
        {
            if (unloaded || string.IsNullOrEmpty(name) || type == null) return null;
            string key = type.FullName + ":" + name;
            Object asset;
            if (!loaded.TryGetValue(key, out asset) || asset == null)
            {
                // Any name gives a new blank asset here, unlike Unity, which returns null for a
                // name the bundle does not hold.
                asset = CreatePlaceholder(name, type);
                loaded[key] = asset;
            }
            return asset;
        }

        public void Unload(bool unloadAllLoadedObjects)
        {
            if (unloadAllLoadedObjects)
            {
                foreach (Object asset in loaded.Values)
                {
                    if (asset != null) DestroyImmediate(asset, true);
                }
            }
            loaded.Clear();
            unloaded = true;
        }

        static Object CreatePlaceholder(string name, Type type)
        {
            string assetName = Path.GetFileNameWithoutExtension(name);
            Object asset;
            if (type == typeof(GameObject) || type == typeof(Object))
            {
                asset = new GameObject(assetName);
            }
            else if (typeof(Component).IsAssignableFrom(type))
            {
                GameObject go = new GameObject(assetName);
                asset = go.GetComponent(type);
                if (asset == null) asset = go.AddComponent(type);
            }
            else if (type == typeof(Texture2D) || type == typeof(Texture))
            {
                asset = new Texture2D(2, 2, TextureFormat.RGBA32, false);
            }
            else if (type == typeof(Sprite))
            {
                asset = Sprite.Create(new Texture2D(2, 2, TextureFormat.RGBA32, false), new Rect(0f, 0f, 2f, 2f), new Vector2(0.5f, 0.5f));
            }
            else if (type == typeof(Material))
            {
                asset = new Material(Shader.Find("Standard"));
            }
            else if (type == typeof(Shader))
            {
                return Shader.Find(name);
            }
            else if (type == typeof(AudioClip))
            {
                asset = AudioClip.Create(assetName, 0, 1, 44100, false);
            }
            else if (typeof(Object).IsAssignableFrom(type) && type.GetConstructor(Type.EmptyTypes) != null)
            {
                asset = (Object)Activator.CreateInstance(type);
            }
            else
            {
                return null;
            }
            asset.name = assetName;
            return asset;
        }
    }
}
