/*
 * When the state is entered, destroys the GameObject held by the variable on the server and,
 * through NetworkServer.Destroy, the matching objects on clients. The action then finishes in the
 * same frame.
 */
using System;
using UnityEngine;
using UnityEngine.Networking;
namespace ICode.Actions.UnityNetworking
{
	[HelpUrl("http://docs.unity3d.com/ScriptReference/Networking.NetworkServer.Destroy.html"),Serializable,Category("UnityNetworking/NetworkServer"),
	Tooltip("Destroys this object and corresponding objects on all clients.")]
	public class Destroy:StateAction
	{
		[Tooltip("GameObject to use."),SharedPersistent]
		public FsmGameObject gameObject;
		
		public Destroy()
		{

		}

		public override void OnEnter()
		{
			base.OnEnter();
			
			NetworkServer.Destroy(gameObject.Value);
			
			Finish();
		}
	}
}
