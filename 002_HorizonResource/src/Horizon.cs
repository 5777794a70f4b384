using System;

namespace Horizon
{
public delegate void Action();
public delegate void Action<T>(T arg);
public delegate void Action<T1, T2>(T1 arg1, T2 arg2);

// the framework's log, resolved by the bare `Debug` inside namespace Horizon.*
public class Debug
{
    public static void Log(object message) { UnityEngine.Debug.Log(message); }
    public static void Log(string format, params object[] args) { UnityEngine.Debug.Log(args.Length == 0 ? format : string.Format(format, args)); }
    public static void LogWarning(object message) { UnityEngine.Debug.LogWarning(message); }
    public static void LogError(object message) { UnityEngine.Debug.LogError(message); }
}

public class HDebug : Debug
{
}

public class Time
{
    // the fixed demo expiry date that ResLoader.GetStorage compares with now
    public static readonly DateTime _tickTimes = new DateTime(2016, 6, 30);
}

public class Util
{
    public static bool isMobilePlatform()
    {
        return UnityEngine.Application.isMobilePlatform;
    }

    // the first object under root (root included) named exactly so, inactive ones too
    public static UnityEngine.GameObject GetObjectExactMatch(UnityEngine.GameObject root, string name)
    {
        if(root == null)
            return null;
        if(name.IndexOf('/') > 0)   // a path "a/b": b below the first a
            return GetObjectExactMatch(GetObjectExactMatch(root, name.Substring(0, name.IndexOf('/'))), name.Substring(name.IndexOf('/') + 1));
        if(root.name == name)
            return root;
        foreach(UnityEngine.Transform child in root.transform)
        {
            UnityEngine.GameObject found = GetObjectExactMatch(child.gameObject, name);
            if(found != null)
                return found;
        }
        return null;
    }

    public static void SetLayerRecursive(UnityEngine.GameObject root, int layer)
    {
        root.layer = layer;
        foreach(UnityEngine.Transform child in root.transform)
            SetLayerRecursive(child.gameObject, layer);
    }
}

public class Encoding
{
    public static string GetString(byte[] bytes)
    {
        return System.Text.Encoding.UTF8.GetString(bytes);
    }
}

// text files kept under the persistent data path, grouped in folders
public class CacheFileSystem
{
    private string root = System.IO.Path.Combine(UnityEngine.Application.persistentDataPath, "cache");

    public void WriteToCacheFile(string folder, string name, string text)
    {
        string dir = System.IO.Path.Combine(root, folder);
        System.IO.Directory.CreateDirectory(dir);
        System.IO.File.WriteAllText(System.IO.Path.Combine(dir, name), text);
    }

    public string ReadFromCacheFile(string folder, string name)
    {
        return ReadFile(System.IO.Path.Combine(root, folder, name));
    }

    public string ReadFromCacheFile(string name)
    {
        return ReadFile(System.IO.Path.Combine(root, name));
    }

    // the text of the file, null when it does not exist
    public string ReadFile(string path)
    {
        return System.IO.File.Exists(path) ? System.IO.File.ReadAllText(path) : null;
    }
}
} // namespace Horizon

namespace Horizon.Collections
{
// a stack whose items can also be read by index, 0 being the bottom and Count - 1 the top
public class Stack<T> : System.Collections.Generic.IEnumerable<T>
{
    private System.Collections.Generic.List<T> items = new System.Collections.Generic.List<T>();

    public int Count { get { return items.Count; } }
    public T this[int index] { get { return items[index]; } }

    public void Push(T item) { items.Add(item); }
    public T Peek() { return items[items.Count - 1]; }
    public bool IsEmpty() { return items.Count == 0; }
    public void Clear() { items.Clear(); }

    public T Pop()
    {
        T item = Peek();
        items.RemoveAt(items.Count - 1);
        return item;
    }

    public System.Collections.Generic.IEnumerator<T> GetEnumerator() { return items.GetEnumerator(); }
    System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() { return GetEnumerator(); }
}
} // namespace Horizon.Collections

namespace Horizon.Security
{
// integer preferences kept through the engine's PlayerPrefs
public class SecurePrefs
{
    public static int GetInt(string key, int defaultValue)
    {
        return UnityEngine.PlayerPrefs.GetInt(key, defaultValue);
    }

    public static void SetInt(string key, int value)
    {
        UnityEngine.PlayerPrefs.SetInt(key, value);
        UnityEngine.PlayerPrefs.Save();
    }
}
} // namespace Horizon.Security
