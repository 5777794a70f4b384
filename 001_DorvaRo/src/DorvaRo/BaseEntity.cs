/*
 * Provides the base component for scene entities. It pairs a serializable data record (id, entity
 * type, unload-on-scene-switch flag) with empty virtual lifecycle hooks that subclasses override.
 * The loader id and load-finished flag are hidden from the Inspector and are set by subclasses
 * once loading completes.
 */
using UnityEngine;

namespace DorvaRo {
    public class EntityID {
    	
    }
	[System.Serializable]
	public class BaseEntityData {
		public int         id;
		public EntityType  entityType;
		public bool        isUnloadOnSwitchScene = true;
	}

	public class BaseEntity : MonoBehaviour {
		public BaseEntityData baseEntityData = new BaseEntityData ();
		[HideInInspector]
		public int loaderId;
		/// <summary>
		/// load完成的标志位
		/// </summary>
		[HideInInspector]
		public bool IsLoadFinish;

		public virtual void OnInit(BaseModel model = null){
		
		}
        public virtual void OnSpawn() {

        }

        public virtual void OnLoad() {

        }

        public virtual void OnDestroy() {
			
		}

		public virtual void OnDisable () {
		
		}
		//出入stage

		public virtual void OnEnterScene() {
			
		}
		
		public virtual void OnLeaveScene() {
			
		}

        /// <summary>
        /// These defaults return the origin and the identity rotation, not the transform's real
        /// values, so a subclass must override them to report where it actually is.
        /// </summary>
        public virtual Vector3 GetPosition()
        {
            return Vector3.zero;
        }

		public virtual Quaternion GetRotation()
		{
			return Quaternion.identity;
		}

		public virtual void SetScale(Vector3 scale)
        {
			
		}

		public virtual void Open(){}
		public virtual void Close(){}

    }  
}
