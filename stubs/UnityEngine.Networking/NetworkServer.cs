// Stand-in for the Unity engine's old high-level networking (UnityEngine.Networking.NetworkServer): the server side, kept in memory.
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace UnityEngine.Networking
{
    /// <summary>
    /// Listening only marks the server active on a port; clients of the same process connect to it
    /// (see NetworkClient.Connect). The local client of a host has connectionId 0, others 1, 2, ...
    /// </summary>
    public sealed class NetworkServer
    {
        private static readonly List<NetworkConnection> s_Connections = new List<NetworkConnection>();
        private static readonly Dictionary<short, NetworkMessageDelegate> s_Handlers = new Dictionary<short, NetworkMessageDelegate>();
        private static readonly List<GameObject> s_LocalObjects = new List<GameObject>();
        private static int s_NextConnectionId = 1;

        private NetworkServer() { }

        public static bool active { get; private set; }
        public static bool localClientActive { get; private set; }
        public static int listenPort { get; private set; }

        /// <summary>
        /// Holds only live connections, in the order they joined, with no empty slots. In Unity the
        /// list is indexed by connectionId and can contain null entries.
        /// </summary>
        public static ReadOnlyCollection<NetworkConnection> connections
        {
            get { return s_Connections.AsReadOnly(); }
        }

        public static Dictionary<short, NetworkMessageDelegate> handlers
        {
            get { return s_Handlers; }
        }

        /// <summary>The networked objects the server knows (players added for connections).</summary>
        public static ReadOnlyCollection<GameObject> objects
        {
            get { return s_LocalObjects.AsReadOnly(); }
        }

        /// <summary>
        /// Always succeeds and opens no socket; the port is only recorded. Unity's Listen binds a
        /// real port and returns false when that fails.
        /// </summary>
        public static bool Listen(int serverPort)
        {
            active = true;
            listenPort = serverPort;
            return true;
        }

        /// <summary>Disconnects everyone and stops listening; handlers stay registered.</summary>
        public static void Shutdown()
        {
            DisconnectAll();
            active = false;
            localClientActive = false;
            listenPort = 0;
        }

        /// <summary>Back to the first state: no connections, no handlers, no objects, not active.</summary>
        public static void Reset()
        {
            Shutdown();
            s_Handlers.Clear();
            s_LocalObjects.Clear();
            s_NextConnectionId = 1;
        }

        public static void RegisterHandler(short msgType, NetworkMessageDelegate handler)
        {
            s_Handlers[msgType] = handler;
        }

        public static void UnregisterHandler(short msgType)
        {
            s_Handlers.Remove(msgType);
        }

        public static void ClearHandlers()
        {
            s_Handlers.Clear();
        }

        /// <summary>Forgets the networked objects without destroying them.</summary>
        public static void ClearLocalObjects()
        {
            s_LocalObjects.Clear();
        }

        public static bool SendToAll(short msgType, MessageBase msg)
        {
            bool result = true;
            foreach (NetworkConnection conn in s_Connections.ToArray())
                result &= conn.Send(msgType, msg);
            return result;
        }

        public static void SendToClient(int connectionId, short msgType, MessageBase msg)
        {
            NetworkConnection conn = FindConnection(connectionId);
            if (conn == null)
            {
                Debug.LogError("Failed to send message to connection ID '" + connectionId + "', not found in connection list");
                return;
            }
            conn.Send(msgType, msg);
        }

        public static void DisconnectAll()
        {
            foreach (NetworkConnection conn in s_Connections.ToArray())
                conn.Disconnect();
            s_Connections.Clear();
            localClientActive = false;
        }

        public static void SetAllClientsNotReady()
        {
            foreach (NetworkConnection conn in s_Connections.ToArray())
                SetClientNotReady(conn);
        }

        /// <summary>
        /// Calls the client side directly, where Unity sends the client a NotReady message over the
        /// connection.
        /// </summary>
        public static void SetClientNotReady(NetworkConnection conn)
        {
            if (conn == null)
                return;
            conn.isReady = false;
            if (conn.peer != null)
                ClientScene.OnServerNotReady(conn.peer);
        }

        /// <summary>
        /// Gives the connection a player object under playerControllerId; false when the connection
        /// already has a live player with that id.
        /// </summary>
        public static bool AddPlayerForConnection(NetworkConnection conn, GameObject player, short playerControllerId)
        {
            // Accepts any GameObject. Unity refuses a player without a NetworkIdentity component
            // and spawns the object on the clients; here the client is told only through
            // ClientScene.OnPlayerAdded.
            if (conn == null || player == null)
                return false;
            if (conn.GetPlayerController(playerControllerId) != null)
            {
                Debug.LogError("AddPlayer: playerControllerId of " + playerControllerId + " already in use.");
                return false;
            }
            conn.playerControllers.RemoveAll(p => p.playerControllerId == playerControllerId);
            conn.playerControllers.Add(new PlayerController(player, playerControllerId));
            if (!s_LocalObjects.Contains(player))
                s_LocalObjects.Add(player);
            if (conn.peer != null)
                ClientScene.OnPlayerAdded(conn.peer, player, playerControllerId);
            return true;
        }

        /// <summary>Destroys the object and removes it from every connection's players.</summary>
        public static void Destroy(GameObject obj)
        {
            if (obj == null)
                return;
            Forget(obj);
            Object.Destroy(obj);
        }

        public static void DestroyPlayersForConnection(NetworkConnection conn)
        {
            if (conn == null)
                return;
            foreach (PlayerController player in conn.playerControllers.ToArray())
            {
                if (player.gameObject != null)
                    Destroy(player.gameObject);
            }
            conn.playerControllers.Clear();
        }

        internal static NetworkConnection FindConnection(int connectionId)
        {
            return s_Connections.Find(c => c.connectionId == connectionId);
        }

        /// <summary>Links a client's connection to a new server-side connection and sends Connect to both.</summary>
        internal static NetworkConnection AcceptConnection(NetworkConnection clientSide, bool isLocalClient)
        {
            var serverSide = new NetworkConnection
            {
                connectionId = isLocalClient ? 0 : s_NextConnectionId++,
                hostId = isLocalClient ? -1 : 0,
                address = isLocalClient ? "localClient" : clientSide.address,
                handlers = s_Handlers,
                peer = clientSide,
                isConnected = true
            };
            serverSide.onClosed = OnConnectionClosed;
            clientSide.peer = serverSide;
            clientSide.connectionId = serverSide.connectionId;
            clientSide.isConnected = true;

            s_Connections.Add(serverSide);
            if (isLocalClient)
                localClientActive = true;

            serverSide.InvokeHandler(MsgType.Connect, new NetworkReader(null), 0);
            clientSide.InvokeHandler(MsgType.Connect, new NetworkReader(null), 0);
            return serverSide;
        }

        private static void OnConnectionClosed(NetworkConnection conn)
        {
            s_Connections.Remove(conn);
            if (conn.connectionId == 0)
                localClientActive = false;
        }

        private static void Forget(GameObject obj)
        {
            s_LocalObjects.Remove(obj);
            foreach (NetworkConnection conn in s_Connections)
                conn.playerControllers.RemoveAll(p => p.gameObject == obj);
            ClientScene.OnObjectDestroyed(obj);
        }
    }
}
