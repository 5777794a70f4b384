/*
 * Drives one stage. On init it takes a StageModel and asks ActorMgr to spawn the stage asset with
 * a StageLoaderParam. When the spawn callback fires, the object is parented under this entity with
 * the model's scale and position. A separate coroutine path, started by StartCor, waits the
 * model's start time, moves a given transform into place, hides this object and reports the model
 * id.
 */
using UnityEngine;
using System.Collections;

//单个场景状态

namespace DorvaRo
{
	public class StageEntity : BaseEntity {      
        protected StageModel _model;
		protected bool isEffectStart = true;
        public StageEntity()
        {
           baseEntityData.entityType = EntityType.Stage;
        }
        private ActorMgr _actorMgr {
            get { return App.ActorMgr; }
        }
        public override void OnInit(BaseModel bmodel = null) {
            _model = bmodel as StageModel;
            // Requires a StageModel; with any other model, _model is null and OnLoad fails when it
            // reads the id.
            OnLoad();
        }
		public override void OnLoad()
		{
            base.OnLoad();			
            BaseLoaderParam param = new StageLoaderParam() {
                ID = _model.id,
                stageName = _model.rootName,
                entityType = EntityType.Stage
            };
            _actorMgr.Spawn(param, LoadFinish);
        }       

		public  void DistoryAll()
		{
            App.EntityMgr.DeleteEntity(baseEntityData.id);
        }
		public virtual void LoadFinish(BaseLoaderCallbackParam param) {
			
			GameObject go = param.go as GameObject;
			SetGameObject (param.id,go);
            IsLoadFinish = true;
        }

		protected virtual void SetGameObject(int id, GameObject go)
		{
			go.transform.parent = this.transform;
			// A zero scale would collapse the object, so it is replaced by 1 and written back into
			// the model. EffectStart later reads that stored value.
			if (_model.scale == 0) {_model.scale = 1;	}
			go.transform.localScale = new Vector3(_model.scale, _model.scale, _model.scale);
			go.transform.localPosition = _model.position;
			go.transform.localEulerAngles = Vector3.zero;
			go.SetActive(true);
		}
		/// <summary>
		/// 启动coroutine
		/// </summary>
        public void StartCor(Transform t)
        {
			// Skipped when the component is disabled or isEffectStart is false.
			if (gameObject != null && this.enabled && isEffectStart)
            {
                StartCoroutine(EffectStart(t));
            }
        }
		/// <summary>
		/// 协程开始方式
		/// <param name="t"></param>
		/// </summary>
		IEnumerator EffectStart(Transform t)
		{	
			yield return new WaitForSeconds(_model.startTime);
			t.parent = this.transform;
			t.localScale = new Vector3(_model.scale, _model.scale, _model.scale);
			t.localPosition  = _model.position;
			t.localEulerAngles = Vector3.zero;
			t.gameObject.SetActive(true);
			gameObject.SetActive(false);
            // The loadFinish callback, if one is set, receives the model id only after the wait
            // and the move are done.
            if (_model.loadFinish != null)
            {
                _model.loadFinish(_model.id);
            }
		}	
	}
}
