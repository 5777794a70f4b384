/*
 * Reads the maximum number of concurrent connections from the current NetworkManager and stores it
 * in a shared int.
 */
using System;
using UnityEngine;
using UnityEngine.Networking;
namespace ICode.Actions.UnityNetworking
{
    [HelpUrl("http://docs.unity3d.com/ScriptReference/Networking.NetworkManager-maxConnections.html"),Serializable,Category("UnityNetworking/NetworkManager"),
	Tooltip("The maximum number of concurrent network connections to support.")]
	public class GetMaxConnections:NetworkManagerAction
	{
		[Tooltip("Store the value."),Shared]
		public FsmInt store;
		
		public GetMaxConnections()
		{

		}

		public override void OnEnter()
		{
			// This runs first, so manager refers to the singleton as it is at entry time.
			base.OnEnter();
			
			store.Value=manager.maxConnections;
			
			Finish();
		}
	}
}
