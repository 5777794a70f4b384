/*
 * Replaces the NetworkManager's default player prefab with the GameObject held in the variable.
 */
using System;
using UnityEngine;
using UnityEngine.Networking;
namespace ICode.Actions.UnityNetworking
{
	[HelpUrl("http://docs.unity3d.com/ScriptReference/Networking.NetworkManager-playerPrefab.html"),Serializable,Category("UnityNetworking/NetworkManager"),
	Tooltip("The default prefab to be used to create player objects on the server.")]
	public class SetPlayerPrefab:NetworkManagerAction
	{
		[Tooltip("Store the value.")]
		public FsmGameObject prefab;
		
		public SetPlayerPrefab()
		{

		}

		public override void OnEnter()
		{
			base.OnEnter();
			
			// Only the reference is assigned; nothing is spawned here.
			manager.playerPrefab=prefab.Value;
			
			Finish();
		}
	}
}
