/*
 * Asks the NetworkManager for a spawn point chosen from the NetworkStartPosition objects in the
 * scene. It stores both the Transform and its world position.
 */
using System;
using UnityEngine;
using UnityEngine.Networking;
namespace ICode.Actions.UnityNetworking
{
	[Serializable,Category("UnityNetworking/NetworkManager"),
	Tooltip("This finds a spawn position based on NetworkStartPosition objects in the scene."),
	HelpUrl("http://docs.unity3d.com/ScriptReference/Networking.NetworkManager.GetStartPosition.html")]
	public class GetStartPosition:NetworkManagerAction
	{
		[NotRequired,Shared,Tooltip("Store the transform with NetworkStartPosition.")]
		public FsmObject transform;
		[Tooltip("Store the position of the transform with NetworkStartPosition."),NotRequired,Shared]
		public FsmVector3 position;
		
		public GetStartPosition()
		{

		}

		public override void OnEnter()
		{
			base.OnEnter();
			
			var t=manager.GetStartPosition();
			
			// The Transform is written even when it is null, which clears any earlier value.
			transform.Value=t;
			
			// If no start position is found, position keeps its previous value rather than being
			// reset.
			if (t!=null)
			{
				position.Value=t.position;
			}
		
			Finish();
		}
	}
}
