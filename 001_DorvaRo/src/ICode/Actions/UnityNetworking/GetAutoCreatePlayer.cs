/*
 * Copies the NetworkManager's autoCreatePlayer flag into a shared bool variable, so that later
 * states can branch on it.
 */
using System;
using UnityEngine;
using UnityEngine.Networking;
namespace ICode.Actions.UnityNetworking
{
	[HelpUrl("http://docs.unity3d.com/ScriptReference/Networking.NetworkManager-autoCreatePlayer.html"),Serializable,Category("UnityNetworking/NetworkManager"),
	Tooltip("A flag to control whether or not player objects are automatically created on connect, and on scene change.")]
	public class GetAutoCreatePlayer:NetworkManagerAction
	{
		[Shared,Tooltip("Store the value.")]
		public FsmBool store;
		
		public GetAutoCreatePlayer()
		{

		}

		public override void OnEnter()
		{
			// base.OnEnter caches NetworkManager.singleton in manager, so it must run before
			// manager is read.
			base.OnEnter();
			
			store.Value=manager.autoCreatePlayer;
			
			Finish();
		}
	}
}
