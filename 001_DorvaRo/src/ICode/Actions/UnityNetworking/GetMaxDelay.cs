/*
 * Stores the NetworkManager's maximum packet send delay, a float, in a shared variable, then
 * finishes in the same frame.
 */
using System;
using UnityEngine;
using UnityEngine.Networking;
namespace ICode.Actions.UnityNetworking
{
    [HelpUrl("http://docs.unity3d.com/ScriptReference/Networking.NetworkManager-maxDelay.html"),Serializable,Category("UnityNetworking/NetworkManager"),
	Tooltip("The maximum delay before sending packets on connections.")]
	public class GetMaxDelay:NetworkManagerAction
	{
		[Tooltip("Store the value."),Shared]
		public FsmFloat store;
		
		public GetMaxDelay()
		{

		}

		public override void OnEnter()
		{
			base.OnEnter();
			
			// The value is a snapshot; later changes on the manager do not update store.
			store.Value=manager.maxDelay;
			
			Finish();
		}
	}
}
