/*
 * Spawns a player on the server for one client connection when the state is entered. It finds the
 * connection by id, instantiates the prefab at the given position and rotation, and registers that
 * instance as the connection's player.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.Networking;
namespace ICode.Actions.UnityNetworking
{
	[HelpUrl("http://docs.unity3d.com/ScriptReference/Networking.NetworkServer.AddPlayerForConnection.html"),Serializable,Category("UnityNetworking/NetworkServer"),
	Tooltip("Adds a new player for the connection.It spawns the player for all clients.")]
	public class AddPlayerForConnection:StateAction
	{
		[Tooltip("Connection id to set the player for.")]
		public FsmInt connectionId;
		[Tooltip("Player prefab.")]
		public FsmGameObject player;
		[Tooltip("The player controller ID number as specified by client.")]
		public FsmInt playerControllerId;
		[Tooltip("Spawn position.")]
		public FsmVector3 position;
		[Tooltip("Spawn rotation.")]
		public FsmVector3 rotation;
		
		public AddPlayerForConnection()
		{

		}

		public override void OnEnter()
		{
			base.OnEnter();
			
			// Null slots in the server's connection list are skipped, and only the first
			// connection with a matching id is used.
			var conns=from c in NetworkServer.connections where c!=null && c.connectionId==connectionId.Value select c;
			var conn=conns.FirstOrDefault();
			
			if (conn!=null)
			{
				// The rotation field holds Euler angles in degrees; for example, (0, 90, 0) turns
				// the spawned object's forward axis from world +Z to +X.
				var go=(GameObject)MonoBehaviour.Instantiate(player.Value,position.Value,Quaternion.Euler(rotation.Value));
				NetworkServer.AddPlayerForConnection(conn,go,(short)playerControllerId.Value);
			}
			
			Finish();
		}
	}
}
