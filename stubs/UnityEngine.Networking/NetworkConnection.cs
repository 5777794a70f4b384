// Stand-in for the Unity engine's old high-level networking (UnityEngine.Networking.NetworkConnection, PlayerController): one end of an in-process link.
using System;
using System.Collections.Generic;

namespace UnityEngine.Networking
{
    /// <summary>
    /// There are no sockets: a connection is linked to its peer (the other end) in the same process,
    /// and Send hands the serialized message straight to the peer's handlers.
    /// </summary>
    public class NetworkConnection
    {
        public int hostId = -1;
        public int connectionId = -1;
        public bool isReady;
        public string address;
        public List<PlayerController> playerControllers = new List<PlayerController>();

        internal NetworkConnection peer;
        internal Dictionary<short, NetworkMessageDelegate> handlers;
        internal Action<NetworkConnection> onClosed;

        public bool isConnected { get; internal set; }

        /// <summary>Serializes the message and runs the peer's handler for msgType at once.</summary>
        public virtual bool Send(short msgType, MessageBase msg)
        {
            if (!isConnected || peer == null)
            {
                Debug.LogError("NetworkConnection " + connectionId + ": Send on a connection that is not connected.");
                return false;
            }
            var writer = new NetworkWriter();
            if (msg != null)
                msg.Serialize(writer);
            peer.InvokeHandler(msgType, new NetworkReader(writer.ToArray()), 0);
            return true;
        }

        /// <summary>Runs the handler registered on this side for msgType; false when there is none.</summary>
        public bool InvokeHandler(short msgType, NetworkReader reader, int channelId)
        {
            NetworkMessageDelegate handler;
            if (handlers == null || !handlers.TryGetValue(msgType, out handler) || handler == null)
                return false;
            handler(new NetworkMessage { msgType = msgType, conn = this, reader = reader, channelId = channelId });
            return true;
        }

        public bool CheckHandler(short msgType)
        {
            return handlers != null && handlers.ContainsKey(msgType);
        }

        /// <summary>Closes both ends; each side gets its Disconnect message.</summary>
        public void Disconnect()
        {
            NetworkConnection other = peer;
            Close();
            if (other != null)
                other.Close();
        }

        internal void Close()
        {
            if (!isConnected)
                return;
            isConnected = false;
            isReady = false;
            peer = null;
            InvokeHandler(MsgType.Disconnect, new NetworkReader(null), 0);
            if (onClosed != null)
                onClosed(this);
        }

        internal PlayerController GetPlayerController(short playerControllerId)
        {
            return playerControllers.Find(p => p.playerControllerId == playerControllerId && p.IsValid);
        }

        public override string ToString()
        {
            return "hostId: " + hostId + " connectionId: " + connectionId + " isReady: " + isReady;
        }
    }

    /// <summary>A player object owned by a connection.</summary>
    public class PlayerController
    {
        public short playerControllerId = -1;
        public GameObject gameObject;

        public PlayerController() { }

        public PlayerController(GameObject go, short playerControllerId)
        {
            gameObject = go;
            this.playerControllerId = playerControllerId;
        }

        public bool IsValid
        {
            get { return playerControllerId != -1 && gameObject != null; }
        }

        public override string ToString()
        {
            return "ID=" + playerControllerId + " GameObject=" + gameObject;
        }
    }
}
