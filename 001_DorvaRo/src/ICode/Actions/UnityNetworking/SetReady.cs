/*
 * Tells the server that the local client is ready, using the connection of the first client in
 * NetworkClient.allClients. The call is skipped when ClientScene already reports ready.
 */
using System;
using UnityEngine;
using UnityEngine.Networking;
namespace ICode.Actions.UnityNetworking
{
	[HelpUrl("http://docs.unity3d.com/ScriptReference/Networking.NetworkClient.Connect.html"),Serializable,Category("UnityNetworking/NetworkClient"),
	Tooltip("Tells the server that the client is ready.")]
	public class SetReady:StateAction
	{
		public SetReady()
		{

		}

		public override void OnEnter()
		{
			base.OnEnter();
			
			if (!ClientScene.ready)
			{
				var client=NetworkClient.allClients[0];
				
				ClientScene.Ready(client.connection);
			}
		
			Finish();
		}
	}
}
