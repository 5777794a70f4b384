/*
 * ResLineFile keeps a text file as a dictionary of lines keyed by name and leaves parsing and
 * formatting to subclasses. ResIdxFile reads comma lines of name, checksum and compressed flag,
 * and ResMapFile reads "key:value" lines; the three empty map classes only tell those files apart
 * by type. Load replaces the contents with the parsed lines, MergeWith folds another file in, and
 * Save writes one formatted line per entry.
 */
using System.Collections.Generic;
using System.IO;

namespace Horizon.Resource
{
// a line of the config index file: "name,checksum,compressed"
public class ResIdxLine
{
    public string name = string.Empty;
    public string checksum = string.Empty;
    public bool compressed;

    public override string ToString()
    {
        // bool.ToString gives "True" or "False", so it is lowered to "true" or "false", which
        // ParseLine reads back.
        return string.Format("{0},{1},{2}", name, checksum, compressed.ToString().ToLower());
    }
}

// a text file of keyed lines; the line's key is the text before the first separator
public abstract class ResLineFile<T>
{
    protected Dictionary<string, T> lines = new Dictionary<string, T>();

    protected abstract bool ParseLine(string line, out string key, out T value);
    protected abstract string FormatLine(string key, T value);

    public int Count
    {
        get { return lines.Count; }
    }

    public bool Load(string filePath)
    {
        if(!File.Exists(filePath))
            return false;

        // the old lines are cleared only after the file is known to exist, so a missing file
        // returns false and keeps what was loaded before.
        lines.Clear();
        foreach(string l in File.ReadAllLines(filePath))
        {
            string key;
            T value;
            // lines that fail to parse, such as blank ones, are skipped; a later line with the
            // same key overwrites an earlier one.
            if(ParseLine(l.Trim(), out key, out value))
                lines[key] = value;
        }
        return true;
    }

    public bool Save(string filePath)
    {
        try
        {
            string path = Path.GetDirectoryName(filePath);
            if(!string.IsNullOrEmpty(path) && !Directory.Exists(path))
                Directory.CreateDirectory(path);

            List<string> data = new List<string>();
            // lines are written in the dictionary's enumeration order, which need not be the order
            // they were read in.
            foreach(KeyValuePair<string, T> kv in lines)
                data.Add(FormatLine(kv.Key, kv.Value));
            File.WriteAllLines(filePath, data);
            return true;
        }
        catch(IOException e)
        {
            Debug.LogError("save " + filePath + " error: " + e.Message);
            return false;
        }
    }

    // take the other file's lines, replacing ours with the same key when overwrite is set
    public void MergeWith(ResLineFile<T> other, bool overwrite)
    {
        foreach(KeyValuePair<string, T> kv in other.lines)
        {
            if(overwrite || !lines.ContainsKey(kv.Key))
                lines[kv.Key] = kv.Value;
        }
    }

    public bool Contains(string key)
    {
        return key != null && lines.ContainsKey(key);
    }

    public void Remove(string key)
    {
        if(key != null)
            lines.Remove(key);
    }
}

public class ResIdxFile : ResLineFile<ResIdxLine>
{
    protected override bool ParseLine(string line, out string key, out ResIdxLine value)
    {
        key = null;
        value = null;
        string[] items = line.Split(',');
        // a line needs at least three fields and a non-blank name; extra fields are ignored, e.g.
        // "a.ab,9f,TRUE,x" gives name "a.ab", checksum "9f", compressed true.
        if(items.Length < 3 || items[0].Trim().Length == 0)
            return false;

        value = new ResIdxLine();
        value.name = items[0].Trim();
        value.checksum = items[1].Trim();
        value.compressed = items[2].Trim().ToLower() == "true";
        key = value.name;
        return true;
    }

    protected override string FormatLine(string key, ResIdxLine value)
    {
        return value.ToString();
    }

    public void SetLine(string name, ResIdxLine line)
    {
        lines[name] = line;
    }

    public ResIdxLine GetResIdxLine(string name)
    {
        ResIdxLine line;
        return name != null && lines.TryGetValue(name, out line) ? line : null;
    }
}

// "key:value" lines: asset_map "res:bundle", bundle_map and bundle_met "bundle:dep|dep"
public class ResMapFile : ResLineFile<string>
{
    protected override bool ParseLine(string line, out string key, out string value)
    {
        key = null;
        value = null;
        int i = line.IndexOf(':');
        // a line with no colon, or one at index 0, is rejected; only the first colon splits, so
        // "b:x|y:z" gives key "b" and value "x|y:z".
        if(i <= 0)
            return false;

        key = line.Substring(0, i).Trim();
        value = line.Substring(i + 1).Trim();
        return key.Length > 0;
    }

    protected override string FormatLine(string key, string value)
    {
        return key + ":" + value;
    }
}

public class ResAssetMapFile : ResMapFile
{
}

public class ResBundleMapFile : ResMapFile
{
}

public class ResBundleMetFile : ResMapFile
{
}
} // namespace Horizon.Resource
