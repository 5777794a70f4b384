/*
 * Declares the parameter records that describe what to load for each asset kind, the record handed
 * back when loading ends, and the BaseLoader life cycle. A caller sets LoadFinishFunc and calls
 * Load. A subclass then fills _asset and oo, and LoadFinish builds the callback record and passes
 * it on. With no callback set, the loader releases itself at once. StageLoader is one such
 * subclass: it requests a stage by name through the resource manager's async call.
 */
using UnityEngine;
using System;
using Horizon.Resource;

namespace DorvaRo
{
	public class AvatarLoaderParam : BaseLoaderParam
	{
		public string catogary;
		public string partName;
	}


	public class AvatarLoaderCallBackParam : BaseLoaderCallbackParam
	{
		public string RootBone = string.Empty;
		public SkinnedMeshRenderer SkinnedMeshRenderer;
		public string[] Bones;
	}

	public class BaseLoaderParam
	{
		public int ID = 0;
		public EntityType entityType;
		public bool isSync = true;
		public bool isUnloadOnSwitchScene = true;
	}

	public class BaseLoaderCallbackParam
	{
		public int id = 0;
		public int loaderId;
		public UnityEngine.Object go;
		public EntityType entityType;

		public int TransformID;
	}

	public class BoxLoaderParam : BaseLoaderParam
	{
		public string boxName;
	}

	public class CharacterLoaderParam : BaseLoaderParam
	{
		public string rootCatogary;
	}

	public class EffectLoaderParam : BaseLoaderParam
	{
		public string effectName;
	}
}

public class GameObjectParam : DorvaRo.BaseLoaderParam
{
    public string gameObjectName;
}

namespace DorvaRo
{
	public class StageLoaderParam : BaseLoaderParam
	{
        public string stageName;
	}

	public class UITextureParam : BaseLoaderParam
	{
		public string textureName;
	}

	public class BaseLoader
	{
		public int id;
		protected  AssetRef _asset;
        public AssetRef Asset
        {
            get { return _asset; }
        }
		protected UnityEngine.Object oo;
		protected BaseLoaderParam loaderParam;
		protected LoadFinishCallback func;
        public LoadFinishCallback LoadFinishFunc
        {
            get { return func; }
            set { func = value; }
        }

		/// <summary>
		/// Clears the callback, then destroys oo only when it is an instantiated copy; if oo is the
		/// asset itself, as with a Texture2D, it is left alone. The asset is released with the
		/// unload flag, and _asset is cleared only when that flag is true, so a kept asset stays
		/// reachable through Asset. Load must have run first, because loaderParam is read whenever
		/// _asset is set.
		/// </summary>
		public virtual void Release()
		{
			func = null;
			if(oo != null)
			{
				if (_asset == null || oo != _asset.Asset)
				{
					UnityEngine.Object.Destroy (oo);
				}
				oo = null;
			}

			if(_asset != null)
			{
				_asset.Release (loaderParam.isUnloadOnSwitchScene);
                if (loaderParam.isUnloadOnSwitchScene)
                {
                    _asset = null;
                }
			}
		}

		public virtual void Load(BaseLoaderParam param)
		{
			loaderParam = param;
		}

		public virtual void Update()
		{
			
		}

		public virtual BaseLoaderCallbackParam CreateCallbackParam()
		{
			return new BaseLoaderCallbackParam(){
				go = oo,
				entityType = loaderParam.entityType,
				id = loaderParam.ID,
				loaderId = id,
			};
		}

		/// <summary>
		/// With no callback, nothing takes ownership of oo, so Release destroys the copy and gives
		/// the asset back.
		/// </summary>
		protected virtual void LoadFinish()
		{
            BaseLoaderCallbackParam param = CreateCallbackParam();
            if (func != null)
            {
                func(param);
            }
            else
            {
                Release();
            }
        }
	}

	public class StageLoader: BaseLoader {
		private ResMgr _resMgr {
			get { return App.ResMgr; }
		}

		public StageLoader() {
			
		}

		public override void Load(BaseLoaderParam param) {
			loaderParam = param as StageLoaderParam;
			StageLoaderParam sp = (StageLoaderParam)loaderParam;
			_resMgr.GetAssetAsync(sp.stageName, new AssetLoadListener(this, "OnAssetLoaded"));
		}

		private void OnAssetLoaded(string name, AssetRef assetRef, int error)
		{    
            // A null reference or a null asset ends silently: LoadFinish is not called, so the
            // callback never fires.
            if (assetRef != null && assetRef.Asset != null)
            {
                _asset = assetRef;
                // A texture is used directly rather than copied, which is why Release skips
                // destroying oo when it equals the asset.
                if (_asset.Asset is Texture2D)
                {
                    oo = (Texture2D)_asset.Asset;
                }
                else
                {
                    oo = UnityEngine.Object.Instantiate(_asset.Asset);
                }
                LoadFinish();
            }
		}   
	}
}
