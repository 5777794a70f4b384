/*
 * Starts a host, a server and a client in one application, through the NetworkManager, and
 * finishes once the call returns. StopHost shuts both down.
 */
using System;
using UnityEngine;
using UnityEngine.Networking;
namespace ICode.Actions.UnityNetworking
{
	[HelpUrl("http://docs.unity3d.com/ScriptReference/Networking.NetworkManager.StartHost.html"),Serializable,Category("UnityNetworking/NetworkManager"),
	Tooltip("This starts a network host - a server and client in the same application.")]
	public class StartHost:NetworkManagerAction
	{
		public StartHost()
		{

		}
		
		public override void OnEnter()
		{
			base.OnEnter();
			
			manager.StartHost();
			
			Finish();
		}
	}
}
