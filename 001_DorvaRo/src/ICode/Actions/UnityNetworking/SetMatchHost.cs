/*
 * Points the NetworkManager's matchmaker at the given host and port, then finishes in the same
 * frame.
 */
using System;
using UnityEngine;
using UnityEngine.Networking;
namespace ICode.Actions.UnityNetworking
{
	[Serializable,Category("UnityNetworking/NetworkManager"),
	Tooltip("This set the address of the matchmaker service."),
	HelpUrl("http://docs.unity3d.com/ScriptReference/Networking.NetworkManager.SetMatchHost.html")]
	public class SetMatchHost:NetworkManagerAction
	{
		[Tooltip("Hostname of matchmaker service.")]
		public FsmString host;
		[Tooltip("Port of matchmaker service.")]
		public FsmInt port;
		[Tooltip("Protocol used by matchmaker service.")]
		public FsmBool https;
		
		public SetMatchHost()
		{

		}

		public override void OnEnter()
		{
			base.OnEnter();
			
			// The https flag chooses the protocol used to reach the service; true selects https.
			manager.SetMatchHost(host.Value,port.Value,https.Value);
			
			Finish();
		}
	}
}
