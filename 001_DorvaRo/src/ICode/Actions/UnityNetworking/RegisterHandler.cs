/*
 * Registers a server handler for one message type. Each received message is decoded as an
 * FsmVariableMessage; if a state machine is set, it is started on a new GameObject with the
 * sender's connection id and the received value.
 */
using System;
using UnityEngine;
using UnityEngine.Networking;
namespace ICode.Actions.UnityNetworking
{
    [Serializable,Category("UnityNetworking/NetworkServer"),
	Tooltip("Called when the client requests with NetworkClient.Send.")]
	public class RegisterHandler:StateAction
	{
		public FsmInt msgType;
		[Tooltip("Execute a state machine on receive. You can create an int variable called ConnectionId and it will be set automaticly.")]
		public StateMachine execute;
		
		public RegisterHandler()
		{

		}

		public override void OnEnter()
		{
			base.OnEnter();
			
			NetworkServer.RegisterHandler((short)msgType.Value,OnReceive);
			
			Finish();
		}

		private void OnReceive(NetworkMessage message)
		{
			// The message object starts empty and is filled in by ReadMessage.
			FsmVariableMessage receive=new FsmVariableMessage(null);
			
			message.ReadMessage<FsmVariableMessage>(receive);
			
			if (execute!=null)
			{
				var go=new GameObject("Handler");
				
				var behaviour=FsmUtility.AddBehaviour(go,execute);
				// The variables named ConnectionId and Info are set on the new machine, and the
				// sender's id comes from message.conn.
				behaviour.stateMachine.SetVariable("ConnectionId",message.conn.connectionId);
				behaviour.stateMachine.SetVariable("Info",receive.variable.GetValue());
			}
		}
	}
}
