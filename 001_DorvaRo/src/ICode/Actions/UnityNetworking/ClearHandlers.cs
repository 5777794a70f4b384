/*
 * Removes every message handler registered on the NetworkServer, then finishes at once. A handler
 * added by the RegisterHandler action has to be registered again after this runs.
 */
using System;
using UnityEngine;
using UnityEngine.Networking;
namespace ICode.Actions.UnityNetworking
{
    [HelpUrl("http://docs.unity3d.com/ScriptReference/Networking.NetworkServer.ClearHandlers.html"),Serializable,Category("UnityNetworking/NetworkServer"),
	Tooltip("Clear all registered callback handlers.")]
	public class ClearHandlers:StateAction
	{
		public ClearHandlers()
		{

		}

		public override void OnEnter()
		{
			base.OnEnter();
			
			NetworkServer.ClearHandlers();
			
			Finish();
		}
	}
}
