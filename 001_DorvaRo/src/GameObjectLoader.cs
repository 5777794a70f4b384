/*
 * Makes an instantiated copy of a named asset. The copy comes from the shared AssetRef list when
 * the asset is already there, otherwise from the resource manager. Load returns the copy when it
 * is made at once, and null when the request goes through OnAssetLoaded, which then calls
 * LoadFinish.
 */
using Horizon.Resource;
using System;
using UnityEngine;
using DorvaRo;

public class GameObjectLoader : BaseLoader
{
    public GameObjectLoader()
    {

    }
    ResMgr _resMgr {
        get { return App.ResMgr; }
    }

    public UnityEngine.Object Load(BaseLoaderParam param) {
        loaderParam = param as GameObjectParam;
        GameObjectParam gp = (GameObjectParam)loaderParam;

        if (AssetRef.AssetList.ContainsKey(gp.gameObjectName))
        {
            _asset = AssetRef.AssetList[gp.gameObjectName];
            // The extra reference is taken before instantiating; BaseLoader.Release later calls
            // Release on the same AssetRef.
            _asset.AddRef();
            oo = UnityEngine.Object.Instantiate(_asset.Asset);
            // A spawn with a finish callback (ActorMgr.Spawn(param, callback)) hears of it here too.
            if (func != null) LoadFinish();
            return oo;
        }
        else
        {
            if (param.isSync)
            {
                _resMgr.GetAssetAsync(gp.gameObjectName, new AssetLoadListener(this, "OnAssetLoaded"));
            }
            else
            {
                // This branch returns the copy directly and never calls LoadFinish, so any
                // callback set on the loader is not invoked.
                _asset = _resMgr.GetUIAsset(gp.gameObjectName);
				oo = UnityEngine.Object.Instantiate(_asset.Asset);

                return oo;
            }
        }
        return null;
    }

    private void OnAssetLoaded(string name, AssetRef assetRef, int error)
    {
        if (assetRef != null && assetRef.Asset != null)
        {
            _asset = assetRef;
			oo = UnityEngine.Object.Instantiate(_asset.Asset);
            LoadFinish();
        }
    }
}
