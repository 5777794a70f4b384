/*
 * Stores the NetworkManager's default player prefab in a shared GameObject variable, for example
 * so it can be passed to AddPlayerForConnection when players are spawned by hand.
 */
using System;
using UnityEngine;
using UnityEngine.Networking;
namespace ICode.Actions.UnityNetworking
{
	[HelpUrl("http://docs.unity3d.com/ScriptReference/Networking.NetworkManager-playerPrefab.html"),Serializable,Category("UnityNetworking/NetworkManager"),
	Tooltip("The default prefab to be used to create player objects on the server.")]
	public class GetPlayerPrefab:NetworkManagerAction
	{
		[Tooltip("Store the value."),Shared]
		public FsmGameObject store;
		
		public GetPlayerPrefab()
		{

		}
		
		public override void OnEnter()
		{
			base.OnEnter();
			
			// The reference is stored as it is; no instance is created.
			store.Value=manager.playerPrefab;
			
			Finish();
		}
	}
}
