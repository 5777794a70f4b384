/*
 * Sends one FSM variable to the server as an FsmVariableMessage under the given message type. It
 * uses the first client in NetworkClient.allClients.
 */
using System;
using UnityEngine;
using UnityEngine.Networking;
namespace ICode.Actions.UnityNetworking
{
	[HelpUrl("http://docs.unity3d.com/ScriptReference/Networking.NetworkClient.Send.html"),Serializable,Category("UnityNetworking/NetworkClient"),
	Tooltip("Sends a network message to the connected server. The contents can be a message object - which will be automatically serialized, or it can be a MemoryStream containing serialized data.")]
	public class Send:StateAction
	{
		public FsmInt msgType;
		[Tooltip("Variable to send."),ParameterType]
		public FsmVariable variable;
		
		public Send()
		{

		}

		public override void OnEnter()
		{
			base.OnEnter();
			
			// If no client exists, nothing is sent, and the action still finishes.
			if (NetworkClient.allClients.Count>0)
			{
				var client=NetworkClient.allClients[0];

				// The server can decode this with the RegisterHandler action, which reads the same
				// message class.
				FsmVariableMessage item = new FsmVariableMessage(variable);
				
				client.Send((short)msgType.Value,item);
			}
			
			Finish();
		}
	}
}
