/*
 * Copies the name of the NetworkManager's offline scene, the scene it switches to when offline,
 * into a shared string. It then finishes at once.
 */
using System;
using UnityEngine;
using UnityEngine.Networking;
namespace ICode.Actions.UnityNetworking
{
	[HelpUrl("http://docs.unity3d.com/ScriptReference/Networking.NetworkManager-offlineScene.html"),Serializable,Category("UnityNetworking/NetworkManager"),
	Tooltip("The scene to switch to when offline.")]
	public class GetOfflineScene:NetworkManagerAction
	{
		[Tooltip("Store the value."),Shared]
		public FsmString store;
		
		public GetOfflineScene()
		{

		}
		
		public override void OnEnter()
		{
			base.OnEnter();
			
			// This is a snapshot taken at entry time.
			store.Value=manager.offlineScene;
			
			Finish();
		}
	}
}
