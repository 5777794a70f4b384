/*
 * Loads a named GameObject asset through the resource manager's synchronous request. Each loaded
 * asset and its object are kept in a static cache keyed by name and shared by all instances. A
 * later load of the same name reuses the cached pair and finishes at once, with no new request.
 */
using Horizon.Resource;
using UnityEngine;
using System.Collections.Generic;
using DorvaRo;

public class GameUIAtlaseSyncLoader : BaseLoader
{
    public static Dictionary<string, LoaderAssetCallbackInfo> _GameObjectCacheDict = new Dictionary<string, LoaderAssetCallbackInfo>();

    public GameUIAtlaseSyncLoader()
    {

    }
    ResMgr _resMgr
    {
        get { return App.ResMgr; }
    }

    public override  void Load(BaseLoaderParam param)
    {
        loaderParam = param as GameObjectParam;
        GameObjectParam gp = (GameObjectParam)loaderParam;

        if (_GameObjectCacheDict.ContainsKey(gp.gameObjectName))
        {
            // An entry that is null, or whose object is null or destroyed (by Unity's null check),
            // is dropped and the asset is fetched again.
            if (_GameObjectCacheDict[gp.gameObjectName] == null || _GameObjectCacheDict[gp.gameObjectName]._oo == null)
            {
                _GameObjectCacheDict.Remove(gp.gameObjectName);

                _resMgr.SyncGetAsset(gp.gameObjectName, new AssetLoadListener(this, "OnAssetLoaded"));
            }
            else
            {
                LoaderAssetCallbackInfo info = _GameObjectCacheDict[gp.gameObjectName];
                _asset = info._asset;
                oo = info._oo;
                LoadFinish();
            }
        }
        else
        {
            _resMgr.SyncGetAsset(gp.gameObjectName, new AssetLoadListener(this, "OnAssetLoaded"));
        }
    }

    private void OnAssetLoaded(string name, AssetRef assetRef, int error)
    {
        if (assetRef != null && assetRef.Asset != null)
        {
            _asset = assetRef;
            // The asset object is used as is, not instantiated, so every load of this name hands
            // out the same GameObject. Because oo equals the asset, Release does not destroy it.
            oo = (GameObject)_asset.Asset;

			LoaderAssetCallbackInfo info = new LoaderAssetCallbackInfo(name, assetRef, (GameObject)_asset.Asset, error); 

            // The entry is added or overwritten, so a fresh load replaces any stale entry for the
            // same name.
            if (!_GameObjectCacheDict.ContainsKey(name))
            {
                _GameObjectCacheDict.Add(name, info);
            }
            else
            {
                _GameObjectCacheDict[name] = info;
            }

            LoadFinish();
        }
    }
}

namespace DorvaRo
{
/// <summary>
/// A plain holder for one cache entry: the name, asset reference, object and error code from the
/// load callback.
/// </summary>
public class LoaderAssetCallbackInfo
{
    public string _name;
    public AssetRef _asset; 
    public GameObject _oo;
    public int error;

    public LoaderAssetCallbackInfo(string name, AssetRef _asset, GameObject _oo, int error)
    {
        this._name = name;
        this._asset = _asset;
        this._oo = _oo;
        this.error = error;
    }
}
}
