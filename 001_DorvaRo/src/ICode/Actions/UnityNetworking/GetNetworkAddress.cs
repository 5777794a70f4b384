/*
 * Copies the NetworkManager's current network address into a shared string. On a client this is
 * the address of the server it connects to; on a server it is the local address.
 */
using System;
using UnityEngine;
using UnityEngine.Networking;
namespace ICode.Actions.UnityNetworking
{
	[HelpUrl("http://docs.unity3d.com/ScriptReference/Networking.NetworkManager-networkAddress.html"),Serializable,Category("UnityNetworking/NetworkManager"),
	Tooltip("The network address currently in use." +
        		"For clients, this is the address of the server that is connected to. " +
        		"For servers, this is the local address.")]
	public class GetNetworkAddress:NetworkManagerAction
	{
		[Tooltip("Store the value."),Shared]
		public FsmString store;
		
		public GetNetworkAddress()
		{

		}

		public override void OnEnter()
		{
			base.OnEnter();
			
			// The address is read once on entry, so re-enter the state to refresh it after
			// connecting or starting a server.
			store.Value=manager.networkAddress;
			
			Finish();
		}
	}
}
