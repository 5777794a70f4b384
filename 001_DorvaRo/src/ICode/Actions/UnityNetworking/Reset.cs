/*
 * Resets the NetworkServer singleton when the state is entered and finishes in the same frame. It
 * calls NetworkServer directly, not through the NetworkManager.
 */
using System;
using UnityEngine;
using UnityEngine.Networking;
namespace ICode.Actions.UnityNetworking
{
    [HelpUrl("http://docs.unity3d.com/ScriptReference/Networking.NetworkServer.Reset.html"),Serializable,Category("UnityNetworking/NetworkServer"),
	Tooltip("Reset the NetworkServer singleton.")]
	public class Reset:StateAction
	{
		public Reset()
		{

		}

		public override void OnEnter()
		{
			base.OnEnter();
			
			NetworkServer.Reset();
			
			Finish();
		}
	}
}
