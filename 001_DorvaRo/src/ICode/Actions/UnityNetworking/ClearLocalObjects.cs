/*
 * Makes the NetworkServer forget every networked object it tracks, then finishes in the same
 * frame. It is meant for cases such as a scene change that removed objects without the normal
 * network destroy path.
 */
using System;
using UnityEngine;
using UnityEngine.Networking;
namespace ICode.Actions.UnityNetworking
{
	[HelpUrl("http://docs.unity3d.com/ScriptReference/Networking.NetworkServer.ClearLocalObjects.html"),Serializable,Category("UnityNetworking/NetworkServer"),
	Tooltip("This clears all of the networked objects that the server is aware of. This can be required if a scene change deleted all of the objects without destroying them in the normal manner.")]
	public class ClearLocalObjects:StateAction
	{
		public ClearLocalObjects()
		{

		}
		
		public override void OnEnter()
		{
			base.OnEnter();
			
			NetworkServer.ClearLocalObjects();
			
			Finish();
		}
	}
}
