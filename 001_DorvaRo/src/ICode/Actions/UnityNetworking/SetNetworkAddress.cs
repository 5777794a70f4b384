/*
 * Sets the address the NetworkManager uses: for a client, the server it connects to; for a server,
 * the local address.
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
	public class SetNetworkAddress:NetworkManagerAction
	{
		[Tooltip("Value to set.")]
		public FsmString value;
		
		public SetNetworkAddress()
		{

		}

		public override void OnEnter()
		{
			base.OnEnter();
			
			// StartClient connects to this address, so it should be set before the client is
			// started.
			manager.networkAddress=value.Value;
			
			Finish();
		}
	}
}
