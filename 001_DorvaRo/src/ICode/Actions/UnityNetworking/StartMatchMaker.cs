/*
 * Creates the NetworkManager's matchmaker when the state is entered and finishes once that call
 * returns. SetMatchHost sets the service address it uses.
 */
using System;
using UnityEngine;
using UnityEngine.Networking;
namespace ICode.Actions.UnityNetworking
{
    [HelpUrl("http://docs.unity3d.com/ScriptReference/Networking.NetworkManager.StartMatchMaker.html"),Serializable,Category("UnityNetworking/NetworkManager"),
	Tooltip("This creates a UMatch matchmaker for the NetworkManager.")]
	public class StartMatchMaker:NetworkManagerAction
	{
		public StartMatchMaker()
		{

		}

		public override void OnEnter()
		{
			base.OnEnter();
			
			manager.StartMatchMaker();
			
			Finish();
		}
	}
}
