/*
 * Starts a server through the NetworkManager, unlike Listen, which drives NetworkServer directly.
 * The action finishes once the call returns.
 */
using System;
using UnityEngine;
using UnityEngine.Networking;
namespace ICode.Actions.UnityNetworking
{
    [HelpUrl("http://docs.unity3d.com/ScriptReference/Networking.NetworkManager.StartServer.html"),Serializable,Category("UnityNetworking/NetworkManager"),
	Tooltip("Starts a new server.")]
	public class StartServer:NetworkManagerAction
	{
		public StartServer()
		{

		}

		public override void OnEnter()
		{
			base.OnEnter();
			
			manager.StartServer();
			
			Finish();
		}
	}
}
