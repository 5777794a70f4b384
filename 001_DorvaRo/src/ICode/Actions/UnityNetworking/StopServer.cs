/*
 * Stops the NetworkManager's server when the state is entered and finishes once the call returns.
 * StartServer is the matching start action.
 */
using System;
using UnityEngine;
using UnityEngine.Networking;
namespace ICode.Actions.UnityNetworking
{
	[HelpUrl("http://docs.unity3d.com/ScriptReference/Networking.NetworkManager.StopServer.html"),Serializable,Category("UnityNetworking/NetworkManager"),
	Tooltip("Stops the server that the manager is using.")]
	public class StopServer:NetworkManagerAction
	{
		public StopServer()
		{

		}
		
		public override void OnEnter()
		{
			base.OnEnter();
			
			manager.StopServer();
			
			Finish();
		}
	}
}
