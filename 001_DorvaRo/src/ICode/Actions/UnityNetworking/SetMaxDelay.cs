/*
 * Sets the NetworkManager's maximum delay before packets are sent, taking the value from a float
 * variable, and finishes in the same frame.
 */
using System;
using UnityEngine;
using UnityEngine.Networking;
namespace ICode.Actions.UnityNetworking
{
	[Serializable,Category("UnityNetworking/NetworkManager"),
	Tooltip("The maximum delay before sending packets on connections."),
	HelpUrl("http://docs.unity3d.com/ScriptReference/Networking.NetworkManager-maxDelay.html")]
	public class SetMaxDelay:NetworkManagerAction
	{
		[Tooltip("Value to set."),Shared]
		public FsmFloat value;
		
		public SetMaxDelay()
		{

		}

		public override void OnEnter()
		{
			base.OnEnter();
			
			// No clamping is done here, so any value reaches the manager unchanged.
			manager.maxDelay=value.Value;
			
			Finish();
		}
	}
}
