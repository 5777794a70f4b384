/*
 * Wraps an FSM variable in an FsmVariableMessage and has the NetworkServer send it to every
 * connected client under the chosen message type.
 */
using System;
using UnityEngine;
using UnityEngine.Networking;
namespace ICode.Actions.UnityNetworking
{
	[Serializable,Category("UnityNetworking/NetworkServer"),
	Tooltip("Sends a variable to all clients.")]
	public class SendToAll:StateAction
	{
		public FsmInt msgType;
		[ParameterType,Tooltip("Variable to send.")]
		public FsmVariable variable;
		
		public SendToAll()
		{

		}

		public override void OnEnter()
		{
			base.OnEnter();
			
			FsmVariableMessage msg=new FsmVariableMessage(variable);
			
	
			// The message type is narrowed to short.
			NetworkServer.SendToAll((short)msgType.Value,msg);
			
			Finish();
		}
	}
}
