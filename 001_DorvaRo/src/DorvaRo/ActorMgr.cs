/*
 * Creates resource loaders and tracks them until they are released or dropped. Each loader gets a
 * number from a static counter shared by every ActorMgr and is stored in a dictionary under it.
 * The callback form of Spawn picks the loader class from the entity type and returns that number.
 * Callers later pass it to ReleaseLoader or DeleteLoader. Clear releases every stored loader and
 * restarts numbering at 0.
 */
using System.Collections.Generic;
using UnityEngine;

namespace DorvaRo
{

    public class ActorMgr
    {
        private Dictionary<int, BaseLoader> _loaders = new Dictionary<int, BaseLoader>();

        private static int index = 0;

        /// <summary>
        /// Always uses a GameObjectLoader and returns whatever its Load gives back, with no finish
        /// callback attached.
        /// </summary>
        public UnityEngine.Object Spawn(BaseLoaderParam param)
        {
            GameObjectLoader obj = new GameObjectLoader();
            obj.id = index++;
            _loaders.Add(obj.id, obj);
            return obj.Load(param);

        }



        
        public int Spawn(BaseLoaderParam param, LoadFinishCallback loadFinish)
        {
            BaseLoader loader = null ;

            // Nine entity types share StageLoader, and any type not listed gets a plain
            // BaseLoader.
            switch ((param as BaseLoaderParam).entityType)
            {
                case EntityType.Effect:
                case EntityType.Stage:
                case EntityType.Coin:
                case EntityType.Missile:
                case EntityType.AnimationMissile:
                case EntityType.InCompleteShadow:
                case EntityType.BlackCover:
                case EntityType.CameraPath:
                case EntityType.StageObject:
                    loader = new StageLoader();
                    break;
                case EntityType.TTexture:
                    loader = new TextureLoader();
                    break;
                case EntityType.UITexture:
                    loader = new UITextureLoader();
                    break;

                case EntityType.Empty:
                    loader = new GameObjectLoader();
                    break;
                 
                case EntityType.SyncGameObject:
                    loader = new GameUIAtlaseSyncLoader();
                    break;
                default :
                    loader = new BaseLoader();
                    break;
            }
            loader.id = index++;
            // The callback and the dictionary entry are in place before Load starts, so they
            // already exist if loading completes at once.
            loader.LoadFinishFunc = loadFinish;
            _loaders.Add(loader.id, loader);
            // GameObjectLoader's Load hides the base one rather than overriding it.
            if (loader is GameObjectLoader) ((GameObjectLoader)loader).Load(param); else loader.Load(param);
            return loader.id;
        }

        public void ReleaseLoader(int id)
        {
            if (_loaders.ContainsKey(id))
            {
                _loaders[id].Release();
                _loaders.Remove(id);
            }
        }

        public void Clear()
        {
            foreach (var loader in _loaders.Values)
            {
                loader.Release();
            }

            _loaders.Clear();
            index = 0;
        }

        /// <summary>
        /// Unlike ReleaseLoader, this only forgets the loader without calling Release. An unknown
        /// id does nothing.
        /// </summary>
        public void DeleteLoader(int id)
        {
            if (_loaders.ContainsKey(id))
            {
                _loaders.Remove(id);
            }
        }
    }
}
