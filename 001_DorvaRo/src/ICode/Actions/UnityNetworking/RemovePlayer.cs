/*
 * Removes the local player with the given controller id through ClientScene, then finishes in the
 * same frame.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.Networking;
namespace ICode.Actions.UnityNetworking
{
	[HelpUrl("http://docs.unity3d.com/ScriptReference/Networking.ClientScene.RemovePlayer.html"),Serializable,Category("UnityNetworking/NetworkClient"),
	Tooltip("Remove the specified player ID from the game.")]
	public class RemovePlayer:StateAction
	{
		public FsmInt playerId;

		public RemovePlayer()
		{

		}

		public override void OnEnter()
		{
			base.OnEnter();
			
			// The id is a player controller id narrowed to short, the same kind of id that
			// AddPlayerForConnection passes on the server.
			ClientScene.RemovePlayer((short)playerId.Value);
			
			Finish();
		}
	}
}
