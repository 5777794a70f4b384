/*
 * Loads an asset named by UITextureParam.textureName through the app's resource manager. A
 * successful result is kept and reported through LoadFinish.
 */
using Horizon.Resource;
using UnityEngine;

namespace DorvaRo 
{
    public class UITextureLoader : BaseLoader
    {
        private ResMgr _resMgr
        {
            get
            {
                return App.ResMgr;
            }
        }

        public override void Load(BaseLoaderParam param)
        {
            // Expects a UITextureParam. With any other type loaderParam is null and reading
            // textureName on the next line throws.
            loaderParam = param as UITextureParam;
            _resMgr.GetAssetAsync((loaderParam as UITextureParam).textureName, new AssetLoadListener(this, "OnAssetLoaded"));

        }

        private void OnAssetLoaded(string name, AssetRef assetRef, int error)
        {
            // On a null result nothing is stored and LoadFinish is not called.
            if (assetRef != null && assetRef.Asset != null)
            {
                _asset = assetRef;
                oo = _asset.Asset;
                LoadFinish();
            }
        }
    }




}
