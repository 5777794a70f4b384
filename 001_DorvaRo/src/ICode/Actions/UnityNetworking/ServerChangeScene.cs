/*
 * Tells the NetworkManager to switch the server to the named scene, which also sets the network
 * scene id, and then finishes.
 */
using System;
using UnityEngine;
using UnityEngine.Networking;
namespace ICode.Actions.UnityNetworking
{
    [HelpUrl("http://docs.unity3d.com/ScriptReference/Networking.NetworkManager.ServerChangeScene.html"),Serializable,Category("UnityNetworking/NetworkManager"),
	Tooltip("This causes the server to switch scenes and sets the networkSceneId.")]
	public class ServerChangeScene:NetworkManagerAction
	{
		[Tooltip("Scene name to switch to.")]
		public FsmString sceneName;
		
		public ServerChangeScene()
		{

		}

		public override void OnEnter()
		{
			base.OnEnter();
			
			// Finish follows straight after this call; nothing here waits for the new scene.
			manager.ServerChangeScene(sceneName.Value);
			
			Finish();
		}
	}
}
