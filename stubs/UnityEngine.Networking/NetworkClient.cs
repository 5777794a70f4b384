// Stand-in for the Unity engine's old high-level networking (UnityEngine.Networking.NetworkClient, ClientScene): the client side, kept in memory.
using System.Collections.Generic;

namespace UnityEngine.Networking
{
    /// <summary>
    /// Connects only to a NetworkServer listening in the same process on the same port; there are no
    /// sockets, so any other server stays unreachable and the client stays unconnected.
    /// </summary>
    public class NetworkClient
    {
        private static readonly List<NetworkClient> s_Clients = new List<NetworkClient>();

        private readonly Dictionary<short, NetworkMessageDelegate> _handlers = new Dictionary<short, NetworkMessageDelegate>();
        private NetworkConnection _connection;

        public NetworkClient()
        {
            s_Clients.Add(this);
            active = true;
        }

        public static List<NetworkClient> allClients
        {
            get { return s_Clients; }
        }

        /// <summary>True while any client exists.</summary>
        public static bool active { get; private set; }

        public NetworkConnection connection
        {
            get { return _connection; }
        }

        public bool isConnected
        {
            get { return _connection != null && _connection.isConnected; }
        }

        public string serverIp { get; private set; }
        public int serverPort { get; private set; }

        public Dictionary<short, NetworkMessageDelegate> handlers
        {
            get { return _handlers; }
        }

        public void Connect(string serverIp, int serverPort)
        {
            this.serverIp = serverIp;
            this.serverPort = serverPort;
            _connection = NewConnection(serverIp);
            if (NetworkServer.active && NetworkServer.listenPort == serverPort)
                NetworkServer.AcceptConnection(_connection, false);
            else
                Debug.LogWarning("NetworkClient: no server listens on port " + serverPort + " in this process; not connected.");
        }

        /// <summary>Connects to the server of this process as its local (host) client.</summary>
        public void ConnectLocalServer()
        {
            serverIp = "localServer";
            serverPort = NetworkServer.listenPort;
            _connection = NewConnection(serverIp);
            NetworkServer.AcceptConnection(_connection, true);
        }

        public bool Send(short msgType, MessageBase msg)
        {
            if (_connection == null)
            {
                Debug.LogError("NetworkClient Send with no connection");
                return false;
            }
            return _connection.Send(msgType, msg);
        }

        public void RegisterHandler(short msgType, NetworkMessageDelegate handler)
        {
            // Any message type is registered or replaced here, the engine's reserved ones
            // included; UNet refuses to replace its system message handlers.
            _handlers[msgType] = handler;
        }

        public void UnregisterHandler(short msgType)
        {
            _handlers.Remove(msgType);
        }

        public void Disconnect()
        {
            if (_connection != null)
                _connection.Disconnect();
        }

        /// <summary>Disconnects and removes this client from allClients.</summary>
        public void Shutdown()
        {
            Disconnect();
            s_Clients.Remove(this);
            active = s_Clients.Count > 0;
        }

        /// <summary>
        /// ClientScene's ready flag, ready connection and local players stay as they are here;
        /// UNet's ShutdownAll also shuts ClientScene down.
        /// </summary>
        public static void ShutdownAll()
        {
            foreach (NetworkClient client in s_Clients.ToArray())
                client.Shutdown();
            active = false;
        }

        private NetworkConnection NewConnection(string address)
        {
            var conn = new NetworkConnection { address = address, hostId = 0, handlers = _handlers };
            conn.onClosed = ClientScene.OnConnectionClosed;
            return conn;
        }
    }

    /// <summary>The client's view: whether it is ready, and its own player objects.</summary>
    public class ClientScene
    {
        private static readonly List<PlayerController> s_LocalPlayers = new List<PlayerController>();

        public static List<PlayerController> localPlayers
        {
            get { return s_LocalPlayers; }
        }

        public static bool ready { get; private set; }
        public static NetworkConnection readyConnection { get; private set; }

        /// <summary>Marks the client ready on this connection (and the server's end of it).</summary>
        public static bool Ready(NetworkConnection conn)
        {
            if (ready)
            {
                Debug.LogError("A connection has already been set as ready. There can only be one.");
                return false;
            }
            if (conn == null)
            {
                Debug.LogError("Ready() called with invalid connection object: conn=null");
                return false;
            }
            ready = true;
            readyConnection = conn;
            conn.isReady = true;
            // The server's end is marked ready at once, in the same call; UNet sends a ready
            // message for the server to handle.
            if (conn.peer != null)
                conn.peer.isReady = true;
            return true;
        }

        public static bool AddPlayer(short playerControllerId)
        {
            return AddPlayer(null, playerControllerId);
        }

        /// <summary>Asks the server to create a player; the NetworkManager spawns its playerPrefab.</summary>
        public static bool AddPlayer(NetworkConnection readyConn, short playerControllerId)
        {
            // Only negative ids are refused here; UNet also rejects ids above its per-client
            // player limit.
            if (playerControllerId < 0)
            {
                Debug.LogError("ClientScene::AddPlayer: playerControllerId of " + playerControllerId + " is negative");
                return false;
            }
            if (readyConn != null)
            {
                ready = true;
                readyConnection = readyConn;
            }
            if (!ready || readyConnection == null)
            {
                Debug.LogError("Must call AddPlayer() with a connection the first time to become ready.");
                return false;
            }
            if (readyConnection.GetPlayerController(playerControllerId) != null)
            {
                Debug.LogWarning("ClientScene::AddPlayer: playerControllerId of " + playerControllerId + " already in use.");
                return false;
            }
            NetworkConnection serverSide = readyConnection.peer;
            if (serverSide == null)
                return false;
            if (NetworkManager.singleton != null)
                NetworkManager.singleton.OnServerAddPlayer(serverSide, playerControllerId);
            return true;
        }

        /// <summary>Removes the local player with that id; the server destroys its object.</summary>
        public static bool RemovePlayer(short playerControllerId)
        {
            PlayerController player = readyConnection != null ? readyConnection.GetPlayerController(playerControllerId) : null;
            if (player == null)
            {
                Debug.LogError("Failed to find player ID " + playerControllerId);
                return false;
            }
            readyConnection.playerControllers.Remove(player);
            s_LocalPlayers.Remove(player);
            // Here the object is destroyed only through a server in this process; UNet's
            // RemovePlayer sends a remove message and destroys the player object on the client
            // itself.
            if (readyConnection.peer != null && NetworkServer.active)
                NetworkServer.Destroy(player.gameObject);
            return true;
        }

        internal static void OnPlayerAdded(NetworkConnection clientSide, GameObject player, short playerControllerId)
        {
            var controller = new PlayerController(player, playerControllerId);
            clientSide.playerControllers.RemoveAll(p => p.playerControllerId == playerControllerId);
            clientSide.playerControllers.Add(controller);
            s_LocalPlayers.RemoveAll(p => p.playerControllerId == playerControllerId);
            s_LocalPlayers.Add(controller);
        }

        internal static void OnObjectDestroyed(GameObject obj)
        {
            s_LocalPlayers.RemoveAll(p => p.gameObject == obj);
            foreach (NetworkClient client in NetworkClient.allClients)
            {
                if (client.connection != null)
                    client.connection.playerControllers.RemoveAll(p => p.gameObject == obj);
            }
        }

        internal static void OnServerNotReady(NetworkConnection clientSide)
        {
            clientSide.isReady = false;
            if (clientSide == readyConnection)
                ready = false;
        }

        internal static void OnConnectionClosed(NetworkConnection clientSide)
        {
            if (clientSide != readyConnection)
                return;
            ready = false;
            readyConnection = null;
            s_LocalPlayers.Clear();
        }
    }
}
