/*
 * Stores the NetworkManager's network port in a shared int. On a server this is the listen port;
 * on a client it is the port of the connected server.
 */
using System;
using UnityEngine;
using UnityEngine.Networking;
namespace ICode.Actions.UnityNetworking
{
	[HelpUrl("http://docs.unity3d.com/ScriptReference/Networking.NetworkManager-networkPort.html"),Serializable,Category("UnityNetworking/NetworkManager"),
	Tooltip("The network port currently in use.For clients, this is the port of the server connected to. For servers, this is the listen port.")]
	public class GetNetworkPort:NetworkManagerAction
	{
		[Tooltip("Store the value."),Shared]
		public FsmInt store;
		
		public GetNetworkPort()
		{

		}
		
		public override void OnEnter()
		{
			base.OnEnter();
			
			// The port is read once per entry, and the variable keeps the old port if the
			// manager's port changes later.
			store.Value=manager.networkPort;
			
			Finish();
		}
	}
}
