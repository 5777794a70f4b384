/*
 * Writes the number of active player objects across all server connections, as reported by the
 * NetworkManager, into a shared int.
 */
using System;
using UnityEngine;
using UnityEngine.Networking;
namespace ICode.Actions.UnityNetworking
{
	[HelpUrl("http://docs.unity3d.com/ScriptReference/Networking.NetworkManager-numPlayers.html"),Serializable,Category("UnityNetworking/NetworkManager"),
	Tooltip("NumPlayers is the number of active player objects across all connections on the server." +
        		"This is only valid on the host / server.")]
	public class GetNumPlayers:NetworkManagerAction
	{
		[Tooltip("Store the value."),Shared]
		public FsmInt store;
		
		public GetNumPlayers()
		{

		}

		public override void OnEnter()
		{
			base.OnEnter();
			
			// Per the tooltip, this count is only valid on a host or server.
			store.Value=manager.numPlayers;
			
			Finish();
		}
	}
}
