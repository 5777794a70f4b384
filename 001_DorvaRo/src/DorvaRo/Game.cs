/*
 * Forwards start, shutdown, update and late-update calls to the scene manager, which is reached
 * through App each time.
 */
using UnityEngine;

namespace DorvaRo {
    public class Game {
        public StageGameMgr SceneMgr {
            get { return App.SceneMgr; }
        }
		public void Start()
		{
			SceneMgr.Start ();
		}
		public void Shutdown()
		{
			SceneMgr.Shutdown ();
		}
		public void Update()
		{
			SceneMgr.Update ();
		}
		public void LateUpdate()
		{
			SceneMgr.LateUpdate ();
		}
	}
}
