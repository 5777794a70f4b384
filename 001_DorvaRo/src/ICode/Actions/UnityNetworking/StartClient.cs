/*
 * Starts a client through the NetworkManager, connecting to its networkAddress and networkPort,
 * and finishes once StartClient returns.
 */
using System;
using UnityEngine;
using UnityEngine.Networking;
namespace ICode.Actions.UnityNetworking
{
    [HelpUrl("http://docs.unity3d.com/ScriptReference/Networking.NetworkManager.StartClient.html"),Serializable,Category("UnityNetworking/NetworkManager"),
	Tooltip("This starts a network client. It uses the networkAddress and networkPort properties as the address to connect to.")]
	public class StartClient:NetworkManagerAction
	{
		public StartClient()
		{

		}
				
		public override void OnEnter()
		{
			base.OnEnter();
			
			// Set the address and port with SetNetworkAddress and SetNetworkPort before this runs.
			manager.StartClient();
			
			Finish();
		}
	}
}
