/*
 * Sets the name of the scene the NetworkManager switches to when going offline, taking it from a
 * string variable.
 */
using System;
using UnityEngine;
using UnityEngine.Networking;
namespace ICode.Actions.UnityNetworking
{
	[HelpUrl("http://docs.unity3d.com/ScriptReference/Networking.NetworkManager-offlineScene.html"),Serializable,Category("UnityNetworking/NetworkManager"),
	Tooltip("The scene to switch to when offline.")]
	public class SetOfflineScene:NetworkManagerAction
	{
		[Tooltip("Value to set.")]
		public FsmString sceneName;
		
		public SetOfflineScene()
		{

		}

		public override void OnEnter()
		{
			base.OnEnter();
			
			// Only the name is stored; this action loads no scene.
			manager.offlineScene=sceneName.Value;
			
			Finish();
		}
	}
}
