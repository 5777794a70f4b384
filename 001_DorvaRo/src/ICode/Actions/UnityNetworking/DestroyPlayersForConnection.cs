/*
 * Looks up a server connection by id and destroys the player objects that belong to it. The action
 * finishes in the same frame whether or not the id matched.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.Networking;
namespace ICode.Actions.UnityNetworking
{
	[Serializable,Category("UnityNetworking/NetworkServer"),
	Tooltip("This destroys all the player objects associated with a NetworkConnections on a server.."),
	HelpUrl("http://docs.unity3d.com/ScriptReference/Networking.NetworkServer.DestroyPlayersForConnection.html")]
	public class DestroyPlayersForConnection:StateAction
	{
		[Tooltip("Connection id.")]
		public FsmInt connectionId;
		
		public DestroyPlayersForConnection()
		{

		}

		public override void OnEnter()
		{
			base.OnEnter();
			
			// This uses the same lookup as the other connection-id actions: null slots are skipped
			// and the first match wins. An unknown id leaves every player untouched.
			var conns=from c in NetworkServer.connections where c!=null && c.connectionId==connectionId.Value select c;
			var conn=conns.FirstOrDefault();
			
			if (conn!=null)
			{
				NetworkServer.DestroyPlayersForConnection(conn);
			}
		
			Finish();
		}
	}
}
