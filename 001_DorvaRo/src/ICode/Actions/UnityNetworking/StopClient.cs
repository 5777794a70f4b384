/*
 * Stops the client the NetworkManager is using and finishes in the same frame. Use StopHost to
 * stop the client and server together.
 */
using System;
using UnityEngine;
using UnityEngine.Networking;
namespace ICode.Actions.UnityNetworking
{
	[HelpUrl("http://docs.unity3d.com/ScriptReference/Networking.NetworkManager.StopClient.html"),Serializable,Category("UnityNetworking/NetworkManager"),
	Tooltip("Stops the client that the manager is using.")]
	public class StopClient:NetworkManagerAction
	{

		public StopClient()
		{

		}
		
		public override void OnEnter()
		{
			base.OnEnter();
			
			manager.StopClient();
			
			Finish();
		}
	}
}
