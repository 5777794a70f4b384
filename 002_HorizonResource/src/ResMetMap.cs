using System.Collections.Generic;

namespace Horizon.Resource
{

// this map indicates that there're some implicate relations within all of the
// assets. the BUNDLE signed in this map is known as the key, and the value is
// the list of all the assets within the bundle.
// e.g.
// res:model.prefab resides in the asset_bundle_1
// res:material.prefab resides in the asset_bundle_2
// then res:model.prefab use res:material.prefab as its dependence
// then AssetBundleMetMap should be the following:
// asset_bundle_2: res:material.prefab
public class ResMetMap
{
    /// <summary>
    /// The key is a bundle and the value is its resource list. Register never stores an empty list,
    /// but Parse can, when every item is empty.
    /// </summary>
    private Dictionary<string, string[]> metMap = new Dictionary<string, string[]>();

    public void Start()
    {

    }

    public void Clear()
    {
        metMap.Clear();
    }

    public void Register(string bundle, string[] deps)
    {
        if(string.IsNullOrEmpty(bundle) || deps == null || deps.Length == 0)
            return;

        if(metMap.ContainsKey(bundle))
        {
            Debug.LogWarning("duplicate: " + bundle);
            return;
        }

        metMap.Add(bundle, deps);
    }

    /// <summary>
    /// Scans every bundle and resource and returns the first bundle that lists the name. If several
    /// bundles list it, the result follows dictionary enumeration order.
    /// </summary>
    public string GetRes(string name)
    {
        if(string.IsNullOrEmpty(name))
            return null;

        foreach(string bundle in metMap.Keys)
        {
            foreach(string res in metMap[bundle])
            {
                if(res == name)
                {
                    return bundle;
                }
            }
        }
        return null;
    }

    /// <summary>
    /// This tests the bundle keys, not the resource lists.
    /// </summary>
    public bool HasRes(string res)
    {
        if(string.IsNullOrEmpty(res))
            return false;
        else
            return metMap.ContainsKey(res);
    }

    public void Parse(string data)
    {
        if(string.IsNullOrEmpty(data))
            return;

        string[] lines = data.Split('\n');
        if(lines == null || lines.Length == 0)
            return;

        foreach(string line in lines)
        {
            string[] parts = line.Split(':');
            if(parts == null || parts.Length != 2)
                continue;

            string bundle = parts[0].Trim();
            string deps = parts[1].Trim();
            if(string.IsNullOrEmpty(bundle) || string.IsNullOrEmpty(deps))
                continue;

            if(metMap.ContainsKey(bundle))
            {
                Debug.LogWarning("duplicate bundle dep: " + bundle);
            }
            else
            {
                // Empty items are skipped before trimming, so an item of only spaces is stored as
                // an empty string. For example, "a| |b" yields "a", "", "b".
                string[] items = deps.Split('|');
                if(items == null || items.Length == 0)
                    continue;

                List<string> res = new List<string>();
                foreach(string i in items)
                {
                    if(string.IsNullOrEmpty(i))
                        continue;
                    else
                        res.Add(i.Trim());
                }

                // 资源:依赖资源，依赖资源：基本都是一个资源
                metMap.Add(bundle, res.ToArray());
            }
        }
    }
}

} // namespace Horizon.Resource
