/*
 * Sends an FSM variable, wrapped as an FsmVariableMessage, from the server to the one client whose
 * connection id is given.
 */
using System;
using UnityEngine;
using UnityEngine.Networking;
namespace ICode.Actions.UnityNetworking
{
	[Serializable,Category("UnityNetworking/NetworkServer"),
	Tooltip("Sends a variable to client by id.")]
	public class SendToClient:StateAction
	{
		public FsmInt connectionId;
		public FsmInt msgType;
		[ParameterType,Tooltip("Variable to send.")]
		public FsmVariable variable;
		
		public SendToClient()
		{

		}

		public override void OnEnter()
		{
			base.OnEnter();
			
			FsmVariableMessage msg=new FsmVariableMessage(variable);
			
			// Unlike the lookup-based connection actions, this passes the id straight to
			// NetworkServer.
			NetworkServer.SendToClient(connectionId.Value,(short)msgType.Value,msg);
			
			Finish();
		}
	}
}
