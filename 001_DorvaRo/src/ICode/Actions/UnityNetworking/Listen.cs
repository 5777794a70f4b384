/*
 * Starts the NetworkServer listening on the given port directly, without going through the
 * NetworkManager, and stores whether that succeeded.
 */
using System;
using UnityEngine;
using UnityEngine.Networking;
namespace ICode.Actions.UnityNetworking
{
    [HelpUrl("http://docs.unity3d.com/ScriptReference/Networking.NetworkServer.Listen.html"),Serializable,Category("UnityNetworking/NetworkServer"),
	Tooltip("Start the server on the given port number. Note that if a UMatch has been created, this will list using the relay server in the UMatch.")]
	public class Listen:StateAction
	{
		[Tooltip("Listen port number."),]
		public FsmInt serverPort;
		[Shared,NotRequired]
		public FsmBool result;
		
		public Listen()
		{

		}

		public override void OnEnter()
		{
			base.OnEnter();
			
			// A false return lands in result, but the action finishes either way. A following
			// state must check result to detect a failed listen.
			result.Value=NetworkServer.Listen(serverPort.Value);
			
			Finish();
		}
	}
}
