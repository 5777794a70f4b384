/*
 * Finds a server connection by id, skipping null slots and taking the first match, and marks that
 * client as not ready. An unknown id changes nothing.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.Networking;
namespace ICode.Actions.UnityNetworking
{
	[Serializable,Category("UnityNetworking/NetworkServer"),
	Tooltip("Sets the client of the connection to be not-ready."),
	HelpUrl("http://docs.unity3d.com/ScriptReference/Networking.NetworkServer.SetClientNotReady.html")]
	public class SetClientNotReady:StateAction
	{
		public FsmInt connectionId;
		
		public SetClientNotReady()
		{

		}
		
		public override void OnEnter()
		{
			base.OnEnter();
			
			var conns=from c in NetworkServer.connections where c!=null && c.connectionId==connectionId.Value select c;
			var conn=conns.FirstOrDefault();
			
			if (conn!=null)
			{
				// This affects only the one connection, unlike SetAllClientsNotReady, which
				// affects every client.
				NetworkServer.SetClientNotReady(conn);
			}
			
			Finish();
		}
	}
}
