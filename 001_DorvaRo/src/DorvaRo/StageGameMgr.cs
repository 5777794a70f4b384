/*
 * Manages a game stage by forwarding lifecycle calls to the shared entity manager and driving
 * scene loading. Start and Update pass through to App.EntityMgr, and Update does so only when that
 * manager exists. Scene loads go through App.ResMgr with a listener bound to this object. Once
 * loaded, OnSceneLoaded leads through OnSceneLoadFinish to OnSpawn, which initialises the
 * entities. The loading-progress tracker is static, so every instance shares one.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Horizon.Resource;
using Horizon;
using DorvaRo;
using System;
namespace DorvaRo {
    public class StageGameMgr
    {
        public StageGameMgr()
        {
            
        }

        /// <summary>
        /// Created with the class and shared by all instances.
        /// </summary>
        private static LoadingPercentMgr _loadingPercentMgr = new LoadingPercentMgr();
        public static LoadingPercentMgr LoadingPercentMgr
        {
            get { return _loadingPercentMgr; }
        }

        /// <summary>
        /// These resolve from App on each access, so they follow whatever App holds at that moment
        /// rather than a copy taken at construction.
        /// </summary>
        private ResMgr _resMgr { get { return App.ResMgr; } }
        private EntityMgr _entityMgr { get { return App.EntityMgr; } }

        public void Start()
        {
            _entityMgr.OnStart();
        }

        public void Shutdown()
        {
        }

        public void Enter()
        {
        }

        public void Exit()
        {
        }

        public void Update()
        {
            if(_entityMgr != null)
            {
                _entityMgr.OnUpdate();
            }
        }

        public void LateUpdate()
        {

        }

        public void OnSpawn()
        {
            _entityMgr.OnInit();
        }

        public void GetScene()
        {

            // Loads a fixed scene name with no operation callback, so completion arrives only
            // through the listener.
            string sceneName = "ShaMo-h1";
            // The listener receives this manager and the string "OnSceneLoaded", which matches the
            // method below.
            _resMgr.GetSceneAsync(sceneName, new SceneLoadListener(this, "OnSceneLoaded"), null);
        }
        public void GetSceneAsync(string sceneName, Horizon.Action<AsyncOperation> asyncOpCallBack)
        {
            _resMgr.GetSceneAsync(sceneName, new SceneLoadListener(this, "OnSceneLoaded"), asyncOpCallBack);
        }
        public void CreateSceneCamera()
        {

        }

        public void SetCameraPosition()
        {

        }

        public void InitCameraAndInput(BaseEntity entity, bool cameraNeedStart = true)
        {

        }

        public void UpdateCareraAndInput(BaseEntity entity)
        {
        }

        public void OnSceneLoaded(string name, int error)
        {
            // Runs OnSceneLoadFinish whatever name and error hold.
            OnSceneLoadFinish();
        }

        /// <summary>
        /// Removes other entities, waits a frame, clears the actors, then waits again. When run as
        /// a coroutine, the two clean-ups happen on separate frames.
        /// </summary>
        IEnumerator LeaveScene()
        {
            //移除其他人物
            App.EntityMgr.LeaveScene();
            yield return null;
            //移除所有的我们自己创建的对象
            App.ActorMgr.Clear();
            yield return null;
        }

        public bool OpenPortal(int sceneSN)
        {
            return false;
        }

        public void CloseCutOffDoor(int areaSN)
        {
        }

        public void PVEPlayerWin()
        {
        }

        public void OnSceneLoadFinish()
        {
            OnSpawn();
        }

        void CreateBillBoard ()
        {
            GameObject goBillBoard = new GameObject();
            goBillBoard.name = "BillBoard";
            // Unity throws if the "BillBoard" tag is not defined in the project's tag list.
            goBillBoard.tag = "BillBoard";
        }
    }
}
