/*
 * Stops both the client and the server that the NetworkManager is running, as the counterpart of
 * StartHost, and finishes in the same frame.
 */
using System;
using UnityEngine;
using UnityEngine.Networking;
namespace ICode.Actions.UnityNetworking
{
    [HelpUrl("http://docs.unity3d.com/ScriptReference/Networking.NetworkManager.StopHost.html"),Serializable,Category("UnityNetworking/NetworkManager"),
	Tooltip("This stops both the client and the server that the manager is using.")]
	public class StopHost:NetworkManagerAction
	{
		public StopHost()
		{

		}
		
		public override void OnEnter()
		{
			base.OnEnter();
			
			manager.StopHost();
			
			Finish();
		}
	}
}
