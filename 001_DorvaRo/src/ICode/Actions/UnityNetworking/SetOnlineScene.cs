/*
 * Sets the name of the scene the NetworkManager switches to when going online.
 */
using System;
using UnityEngine;
using UnityEngine.Networking;
namespace ICode.Actions.UnityNetworking
{
	[HelpUrl("http://docs.unity3d.com/ScriptReference/Networking.NetworkManager-onlineScene.html"),Serializable,Category("UnityNetworking/NetworkManager"),
	Tooltip("The scene to switch to when online.")]
	public class SetOnlineScene:NetworkManagerAction
	{
		[Tooltip("Value to set.")]
		public FsmString sceneName;
		
		public SetOnlineScene()
		{

		}

		public override void OnEnter()
		{
			base.OnEnter();
			
			// Only the name is stored; this action loads no scene.
			manager.onlineScene=sceneName.Value;
			
			Finish();
		}
	}
}
