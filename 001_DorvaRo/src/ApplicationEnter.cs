/*
 * A Unity entry component: at start it initialises the SDK environment, and on each resume it adds
 * a Main component if none is attached.
 */
using UnityEngine;

public class ApplicationEnter : MonoBehaviour
{
	// Use this for initialization
	void Start ()
	{        
		DebugHelper.Log("zl->ApplicationEnter:Start");   
		// log lib for SDK 
		BFLibChecker.Init_SDK_ENV();  
	}

	void OnApplicationPause(bool status) {
		DebugHelper.Log("zl->ApplicationEnter:OnApplicationPause : " + status);
		if(status) {

		}
		else {
			if(this.GetComponent<Main>() == null) {
				this.gameObject.AddComponent<Main>();
			}
		}
	}

}
