/*
 * Waits one second after Start, then asks the scene manager to load "TestScene". When the async
 * operation reports back, it tells the manager that loading has finished.
 */
using UnityEngine;
using System.Collections;
using DorvaRo;
using Horizon;
namespace DorvaRo {
	public class ToNextScene : MonoBehaviour {

		// Use this for initialization
		void Start () {
			StartCoroutine(NextScene());
		}
		
		IEnumerator NextScene()
		{
			yield return new WaitForSeconds(1f);
            App.SceneMgr.GetSceneAsync("TestScene", new Action<AsyncOperation>(OnSceneLoaded));
		}

        void OnSceneLoaded(AsyncOperation operation)
		{
		    App.SceneMgr.OnSceneLoadFinish();
		}
    }
}
