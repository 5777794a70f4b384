/*
 * Stores in a shared bool whether the NetworkManager currently has an active server or client. A
 * state machine can test this before starting or stopping networking.
 */
using System;
using UnityEngine;
using UnityEngine.Networking;
namespace ICode.Actions.UnityNetworking
{
	[Serializable,Category("UnityNetworking/NetworkManager"),
	Tooltip("True if the NetworkServer or NetworkClient is active."),
	HelpUrl("http://docs.unity3d.com/ScriptReference/Networking.NetworkManager-isNetworkActive.html")]
	public class IsNetworkActive:NetworkManagerAction
	{
		[Tooltip("Store the value."),Shared]
		public FsmBool store;
		
		public IsNetworkActive()
		{

		}

		public override void OnEnter()
		{
			base.OnEnter();
			
			store.Value=manager.isNetworkActive;
			
			Finish();
		}
	}
}
