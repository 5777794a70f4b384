/*
 * Sets the NetworkManager's autoCreatePlayer flag from a bool variable. The flag decides whether
 * player objects are created automatically on connect and on scene change.
 */
using System;
using UnityEngine;
using UnityEngine.Networking;
namespace ICode.Actions.UnityNetworking
{
	[HelpUrl("http://docs.unity3d.com/ScriptReference/Networking.NetworkManager-autoCreatePlayer.html"),Serializable,Category("UnityNetworking/NetworkManager"),
	Tooltip("A flag to control whether or not player objects are automatically created on connect, and on scene change.")]
	public class SetAutoCreatePlayer:NetworkManagerAction
	{
		[Tooltip("Value to set.")]
		public FsmBool value;
		
		public SetAutoCreatePlayer()
		{

		}

		public override void OnEnter()
		{
			base.OnEnter();
			
			manager.autoCreatePlayer=value.Value;
			
			Finish();
		}
	}
}
