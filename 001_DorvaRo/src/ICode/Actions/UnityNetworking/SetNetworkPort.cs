/*
 * Sets the NetworkManager's network port from an int variable. For a server this is the listen
 * port; for a client it is the port of the server.
 */
using System;
using UnityEngine;
using UnityEngine.Networking;
namespace ICode.Actions.UnityNetworking
{
	[Serializable,Category("UnityNetworking/NetworkManager"),
	Tooltip("The network port currently in use.For clients, this is the port of the server connected to. For servers, this is the listen port."),
	HelpUrl("http://docs.unity3d.com/ScriptReference/Networking.NetworkManager-networkPort.html")]
	public class SetNetworkPort:NetworkManagerAction
	{
		[Tooltip("Value to set")]
		public FsmInt value;
		
		public SetNetworkPort()
		{

		}

		public override void OnEnter()
		{
			base.OnEnter();
			
			// The port is used when networking starts, so change it before starting.
			manager.networkPort=value.Value;
			
			Finish();
		}
	}
}
