/*
 * Maps resource names to bundle names. Entries come one at a time through Register or in bulk from
 * text through Parse, and GetBundle, HasRes and HasBundle read them back. Both paths fill the same
 * dictionary and keep the first bundle seen for a name. Only Clear removes entries, so Parse adds
 * to what is already there.
 */
using System.Collections.Generic;

namespace Horizon.Resource
{

public class ResIdxMap
{
    /// <summary>
    /// Keys are resource names and values are bundle names; several resources may share one bundle.
    /// </summary>
    private Dictionary<string, string> bundleMap = new Dictionary<string, string>();
	
    public void Start()
	{
		
	}

    public void Clear()
    {
        bundleMap.Clear();
    }

    public void Register(string res, string bundle)
    {
        if(res == null || res == string.Empty)
        {
            Debug.LogWarning("register res bundle, res name is illegal");
            return;
        }

        if(bundle == null || bundle == string.Empty)
        {
            Debug.LogWarning("register res bundle, bundle name is illegal");
            return;
        }

        // A repeated name keeps its first bundle, and the new pair is only logged.
        if(bundleMap.ContainsKey(res))
        {
            Debug.LogWarning("register res bundle idx duplicated: " + res + ":" + bundle);
            return;
        }

        bundleMap.Add(res, bundle);
    }

	/// <summary>
	/// 取bundle
	/// </summary>
	/// <param name="res">注意，此处传入的res已经去掉后面的取消脚本级联缓存数字标志</param>
	/// <returns></returns>
    public string GetBundle(string res)
    {
        if(string.IsNullOrEmpty(res))
        {
            UnityEngine.Debug.LogError("GetBundle res is null = " + res);
            return null;
        }

        if(!bundleMap.ContainsKey(res))
        {
            UnityEngine.Debug.LogWarning("bundleMap not contain key `" + res + "`");
            return null;
        }

        return bundleMap[res];
    }

	/// <summary>
	/// 是否切换场景的时候需要卸载
	/// </summary>
	/// <param name="name">注意，此处传入的name是带名称最后一个标志的</param>
	/// <returns></returns>
    public bool IsUnloadOnSwitchScene(string name)
	{
		// Reads only the final character, so "hero_1" gives true and "hero_0" false; an empty name
		// throws because the start index becomes -1.
		string val = name.Substring(name.Length-1, 1);
		return val == "1" ? true : false;
	}

    public bool HasRes(string name)
    {
        if(string.IsNullOrEmpty(name))
            return false;
        else
            return bundleMap.ContainsKey(name);
    }

    /// <summary>
    /// Scans every value, so the cost grows with the number of registered resources.
    /// </summary>
    public bool HasBundle(string bundle)
    {
        if(string.IsNullOrEmpty(bundle))
            return false;
        else
            return bundleMap.ContainsValue(bundle);
    }

    // note: parse operation will not clear the cached map.
    public void Parse(string data)
    {
        if(string.IsNullOrEmpty(data))
            return;

        string[] lines = data.Split('\n');
        if(lines == null || lines.Length == 0)
            return;

        foreach(string line in lines)
        {
            // Only lines with exactly one colon count: "hero.prefab : units_1" gives res
            // hero.prefab and bundle units_1, while "a:b:c" is skipped.
            string[] parts = line.Split(':');
            if(parts == null || parts.Length != 2)
                continue;

            string res = parts[0].Trim();
            // Trim also strips a trailing '\r' left by CRLF line endings after the split on '\n'.
            string bundle = parts[1].Trim();
            if(string.IsNullOrEmpty(res) || string.IsNullOrEmpty(bundle))
                continue;

            if(bundleMap.ContainsKey(res))
            {
                Debug.LogWarning("duplicate idx find: " + res);
            }
            else
            {
                bundleMap.Add(res, bundle);
            }
        }
    }
}

} // namespace Horizon.Resource
