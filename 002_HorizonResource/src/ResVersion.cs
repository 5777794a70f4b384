/*
 * Holds a dotted version as integer parts, reads and writes it as one line of text, and compares
 * versions part by part, with missing parts counted as zero; Upgrade only ever moves it forward.
 */
using System;
using System.IO;

namespace Horizon.Resource
{
// a dotted resource version such as "2.66.92", kept in a one-line file
public class ResVersion
{
    /// <summary>
    /// Empty until a Parse succeeds, and while empty ToString gives an empty string.
    /// </summary>
    private int[] parts = new int[0];

    public bool Parse(string text)
    {
        if(string.IsNullOrEmpty(text))
            return false;

        string[] items = text.Trim().Split('.');
        int[] values = new int[items.Length];
        for(int i = 0; i < items.Length; i++)
        {
            if(!int.TryParse(items[i], out values[i]))
                return false;
        }
        // The parts are replaced only once every item has parsed, so "2.x" or "2..3" returns false
        // and keeps the old value.
        parts = values;
        return true;
    }

    public bool Load(string path)
    {
        return File.Exists(path) && Parse(File.ReadAllText(path));
    }

    public void Save(string path)
    {
        File.WriteAllText(path, ToString());
    }

    public bool LessThan(ResVersion other)
    {
        // Shorter versions are padded with zeros: "2.1" and "2.1.0" are equal, so neither is less,
        // while "2.1" is less than "2.1.1".
        int n = Math.Max(parts.Length, other.parts.Length);
        for(int i = 0; i < n; i++)
        {
            int a = i < parts.Length ? parts[i] : 0;
            int b = i < other.parts.Length ? other.parts[i] : 0;
            if(a != b)
                return a < b;
        }
        return false;
    }

    // move up to the given version when it is newer
    public void Upgrade(string version)
    {
        ResVersion v = new ResVersion();
        if(v.Parse(version) && LessThan(v))
            parts = v.parts;
    }

    public override string ToString()
    {
        return string.Join(".", parts);
    }
}
} // namespace Horizon.Resource
