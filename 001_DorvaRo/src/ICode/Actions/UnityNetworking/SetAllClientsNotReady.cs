/*
 * Marks every connected client as not ready on the NetworkServer, then finishes at once.
 */
using System;
using UnityEngine;
using UnityEngine.Networking;
namespace ICode.Actions.UnityNetworking
{
	[Serializable,Category("UnityNetworking/NetworkServer"),
	Tooltip("Marks all connected clients as no longer ready."),
	HelpUrl("http://docs.unity3d.com/ScriptReference/Networking.NetworkServer.SetAllClientsNotReady.html")]
	public class SetAllClientsNotReady:StateAction
	{
		public FsmInt connectionId;
		
		public SetAllClientsNotReady()
		{
		
		}

		public override void OnEnter()
		{
			base.OnEnter();
			
			// A client becomes ready again through its own Ready call, as in the SetReady action.
			NetworkServer.SetAllClientsNotReady();
			
			Finish();
		}
	}
}
