/*
 * Removes a client-side message handler for one message type. It acts only on the first entry of
 * NetworkClient.allClients.
 */
using System;
using UnityEngine;
using UnityEngine.Networking;

namespace ICode.Actions.UnityNetworking.Client
{
	[HelpUrl("http://docs.unity3d.com/ScriptReference/Networking.NetworkClient.UnregisterHandler.html"),Serializable,Category("UnityNetworking/NetworkClient"),
	Tooltip("Unregisters a network message handler.")]
	public class UnregisterHandler:StateAction
	{
		public FsmInt msgType;

		public UnregisterHandler()
		{

		}

		public override void OnEnter()
		{
			base.OnEnter();
			
			// If no client has been created, nothing is removed, but the action still finishes.
			if (NetworkClient.allClients.Count>0)
			{
				var client=NetworkClient.allClients[0];
				
				// The message type is narrowed to short, as it is when the handler is registered.
				client.UnregisterHandler((short)msgType.Value);
			}

			Finish();
		}
	}
}
