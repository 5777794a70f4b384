/*
 * Sets how many concurrent connections the NetworkManager supports, taking the value from an int
 * variable.
 */
using System;
using UnityEngine;
using UnityEngine.Networking;
namespace ICode.Actions.UnityNetworking
{
	[Serializable,Category("UnityNetworking/NetworkManager"),
	Tooltip("The maximum number of concurrent network connections to support."),
	HelpUrl("http://docs.unity3d.com/ScriptReference/Networking.NetworkManager-maxConnections.html")]
	public class SetMaxConnections:NetworkManagerAction
	{
		[Tooltip("Value to set.")]
		public FsmInt value;
		
		public SetMaxConnections()
		{

		}

		public override void OnEnter()
		{
			base.OnEnter();
			
			// The value is written as given, with no range check in this action.
			manager.maxConnections=value.Value;
			
			Finish();
		}
	}
}
