/*
 * Loads an asset through the app's resource manager, using the stage name in a StageLoaderParam.
 * On success it keeps the asset reference and signals completion through LoadFinish.
 */
using Horizon.Resource;
using UnityEngine;

namespace DorvaRo
{
    public class TextureLoader : BaseLoader
    {
        public static int  index = 0;


        private ResMgr _resMgr
        {
            get
            {
                return App.ResMgr;
            }
        }

        public override void Load(BaseLoaderParam param)
        {
            loaderParam = param as StageLoaderParam;
            // The listener receives this loader and the callback method's name as a string.
            _resMgr.GetAssetAsync((loaderParam as StageLoaderParam).stageName, new AssetLoadListener(this, "OnAssetLoaded"));

        }

        private void OnAssetLoaded(string name, AssetRef assetRef, int error)
        {
            // A null reference or null asset leaves the loader unfinished: LoadFinish is not
            // called and the error code is never read.
            if (assetRef != null && assetRef.Asset != null)
            {
                _asset = assetRef;
                oo = _asset.Asset;
                LoadFinish();
            }
        }
    }




}
