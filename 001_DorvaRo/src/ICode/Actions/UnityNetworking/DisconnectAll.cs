/*
 * Disconnects every client currently connected to the NetworkServer when the state is entered. It
 * then finishes immediately, so the next state runs once the disconnect call returns.
 */
using System;
using UnityEngine;
using UnityEngine.Networking;
namespace ICode.Actions.UnityNetworking
{
	[Serializable,Category("UnityNetworking/NetworkServer"),
	Tooltip("Disconnect all currently connected clients."),
	HelpUrl("http://docs.unity3d.com/ScriptReference/Networking.NetworkServer.DisconnectAll.html")]
	public class DisconnectAll:StateAction
	{
		public DisconnectAll()
		{

		}

		public override void OnEnter()
		{
			base.OnEnter();
			
			NetworkServer.DisconnectAll();
			
			Finish();
		}
	}
}
