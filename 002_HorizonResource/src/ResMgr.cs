using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using UnityEngine;

namespace Horizon.Resource
{
public class ResMgrConfig
{
    public string asset_map_file = string.Empty;
    public string bundle_map_file = string.Empty;
    public string bundle_met_file = string.Empty;
    public string atlas_met_file = string.Empty;
    public ResLoaderConfig loaderConf = new ResLoaderConfig();
}

// a loaded asset shared by name, counted by its users
public class AssetRef
{
    public static Dictionary<string, AssetRef> AssetList = new Dictionary<string, AssetRef>();

    public string Name { get; private set; }
    public Object Asset { get; private set; }
    public int RefCount { get; private set; }

    public AssetRef(string name, Object asset)
    {
        Name = name;
        Asset = asset;
        RefCount = 1;
    }

    public void AddRef()
    {
        RefCount++;
    }

    // the last release drops the asset from the list, unloading it when asked
    public void Release(bool unload)
    {
        if(--RefCount > 0)
            return;

        AssetList.Remove(Name);
        if(unload && Asset != null)
            Object.Destroy(Asset);
    }
}

// calls a (private) method of the target by name
public abstract class LoadListener
{
    private object target;
    private MethodInfo method;

    protected LoadListener(object target, string methodName)
    {
        this.target = target;
        method = target.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
        if(method == null)
            Debug.LogError("load listener method not found: " + target.GetType().Name + "." + methodName);
    }

    protected void Call(params object[] args)
    {
        if(method != null)
            method.Invoke(target, args);
    }
}

public class AssetLoadListener : LoadListener
{
    public AssetLoadListener(object target, string methodName) : base(target, methodName) { }
    public void OnLoaded(string name, AssetRef asset, int error) { Call(name, asset, error); }
}

public class AtlasLoadListener : LoadListener
{
    public AtlasLoadListener(object target, string methodName) : base(target, methodName) { }
    public void OnLoaded(string name, Object sprite, int error) { Call(name, sprite, error); }
}

public class SceneLoadListener : LoadListener
{
    public SceneLoadListener(object target, string methodName) : base(target, methodName) { }
    public void OnLoaded(string name, int error) { Call(name, error); }
}

// the resource manager: maps asset names to bundles through the asset map, loads the bundles
// through ResLoader and the assets out of them through the engine
public class ResMgr
{
    private ResMgrConfig conf;
    private ResLoader loader = new ResLoader();
    private ResIdxMap resIdxMap = new ResIdxMap();
    private ResMetMap resMetMap = new ResMetMap();
    private ResIdxMap atlasMap = new ResIdxMap();
    private ResVersion ver = new ResVersion();
    private Dictionary<string, AssetBundle> bundles = new Dictionary<string, AssetBundle>();
    private Queue<System.Action> finished = new Queue<System.Action>();
    private bool started;

    public ResLoader Loader { get { return loader; } }
    public ResIdxMap ResIdxMap { get { return resIdxMap; } }
    public ResVersion Ver { get { return ver; } }

    public bool IsReady
    {
        get { return started && loader.IsReady; }
    }

    public void Start(ResMgrConfig config)
    {
        conf = config;
        loader.Start(conf.loaderConf);
        ReloadResIdx();
        started = true;
    }

    public void Shutdown()
    {
        loader.Shutdown();
        foreach(AssetBundle b in bundles.Values)
            b.Unload(false);
        bundles.Clear();
        started = false;
    }

    // read the map files of the cache folder again, after packs were merged into it
    public void ReloadResIdx()
    {
        resIdxMap.Clear();
        resMetMap.Clear();
        atlasMap.Clear();
        resIdxMap.Parse(ReadCacheText(conf.asset_map_file));
        resMetMap.Parse(ReadCacheText(conf.bundle_met_file));
        atlasMap.Parse(ReadCacheText(conf.atlas_met_file));
        loader.Clear();
        loader.LoadCacheIndex();
    }

    private string ReadCacheText(string name)
    {
        if(string.IsNullOrEmpty(name))
            return null;
        string path = Path.Combine(loader.CacheFolder, name);
        return File.Exists(path) ? File.ReadAllText(path) : null;
    }

    public void Update()
    {
        loader.Update();
        while(finished.Count > 0)
            finished.Dequeue()();
    }

    public void OnLevelLoaded()
    {
        // bundles of the last scene are loaded again when asked for
        foreach(AssetBundle b in bundles.Values)
            b.Unload(false);
        bundles.Clear();
    }

    // load the bundle holding the named resource, then call back with it or an error status
    private void LoadBundle(string bundleName, System.Action<AssetBundle, int> func)
    {
        if(string.IsNullOrEmpty(bundleName))
        {
            func(null, ResLoadStatus.ST_UNKNOWN_RES);
            return;
        }

        AssetBundle bundle;
        if(bundles.TryGetValue(bundleName, out bundle))
        {
            func(bundle, ResLoadStatus.ST_OK);
            return;
        }

        loader.LoadRes(bundleName, (name, st) =>
        {
            if(st.status != ResLoadStatus.ST_OK)
            {
                func(null, st.status);
                return;
            }
            if(!bundles.TryGetValue(bundleName, out bundle))
            {
                bundle = AssetBundle.LoadFromFile(st.res_path);
                bundles[bundleName] = bundle;
            }
            func(bundle, ResLoadStatus.ST_OK);
        });
    }

    private static System.Type AssetType(string name)
    {
        string ext = Path.GetExtension(name).ToLower();
        if(ext == ".png" || ext == ".jpg" || ext == ".tga")
            return typeof(Texture2D);
        if(ext == ".ogg" || ext == ".wav" || ext == ".mp3")
            return typeof(AudioClip);
        return typeof(GameObject);
    }

    // load the named asset, calling back with its AssetRef (null and an error status on failure)
    private void LoadAsset(string name, System.Action<AssetRef, int> func)
    {
        AssetRef asset;
        if(name != null && AssetRef.AssetList.TryGetValue(name, out asset))
        {
            asset.AddRef();
            func(asset, ResLoadStatus.ST_OK);
            return;
        }

        LoadBundle(resIdxMap.GetBundle(name), (bundle, error) =>
        {
            if(bundle == null)
            {
                func(null, error);
                return;
            }
            if(!AssetRef.AssetList.TryGetValue(name, out asset))
            {
                asset = new AssetRef(name, bundle.LoadAsset(name, AssetType(name)));
                AssetRef.AssetList[name] = asset;
            }
            else
            {
                asset.AddRef();
            }
            func(asset, ResLoadStatus.ST_OK);
        });
    }

    // the listener is called in a later Update
    public void GetAssetAsync(string name, AssetLoadListener listener)
    {
        LoadAsset(name, (asset, error) => finished.Enqueue(() => listener.OnLoaded(name, asset, error)));
    }

    public void GetAsset(string name, AssetLoadListener listener)
    {
        GetAssetAsync(name, listener);
    }

    // the listener is called at once when the bundle is at hand
    public void SyncGetAsset(string name, AssetLoadListener listener)
    {
        LoadAsset(name, (asset, error) => listener.OnLoaded(name, asset, error));
    }

    // the asset when its bundle is at hand, else null
    public AssetRef GetUIAsset(string name)
    {
        AssetRef result = null;
        if(resIdxMap.HasRes(name))
            LoadAsset(name, (asset, error) => result = asset);
        return result;
    }

    // a sprite of the atlas of the given style, named "<style>/<name>" in the atlas map
    public IEnumerator GetAtlasAsync(string name, string style, AtlasLoadListener listener, bool async)
    {
        if(async)
            yield return null;

        string key = string.IsNullOrEmpty(style) ? name : style + "/" + name;
        string bundleName = atlasMap.HasRes(key) ? atlasMap.GetBundle(key) : resIdxMap.HasRes(name) ? resIdxMap.GetBundle(name) : null;
        Object sprite = null;
        int status = ResLoadStatus.ST_UNKNOWN_RES;
        LoadBundle(bundleName, (bundle, error) =>
        {
            status = error;
            if(bundle != null)
                sprite = bundle.LoadAsset(name, typeof(Sprite));
        });
        listener.OnLoaded(name, sprite, status);
    }

    // load the scene's bundle, then the scene; asyncOpCallBack gets the engine's operation
    public void GetSceneAsync(string sceneName, SceneLoadListener listener, Horizon.Action<AsyncOperation> asyncOpCallBack)
    {
        string bundleName = resIdxMap.HasRes(sceneName) ? resIdxMap.GetBundle(sceneName) : resIdxMap.GetBundle(sceneName + ".unity");
        LoadBundle(bundleName, (bundle, error) =>
        {
            if(bundle == null)
            {
                finished.Enqueue(() => listener.OnLoaded(sceneName, error));
                return;
            }
            AsyncOperation op = Application.LoadLevelAsync(sceneName);
            if(asyncOpCallBack != null)
                asyncOpCallBack(op);
            finished.Enqueue(() => listener.OnLoaded(sceneName, ResLoadStatus.ST_OK));
        });
    }
}
} // namespace Horizon.Resource
