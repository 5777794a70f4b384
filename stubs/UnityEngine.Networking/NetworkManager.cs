// Stand-in for the Unity engine's old high-level networking (UnityEngine.Networking.NetworkManager): starts and stops the in-memory server and client.
using System.Collections.Generic;

namespace UnityEngine.Networking
{
    /// <summary>
    /// The first NetworkManager to wake becomes the singleton. A client that connects becomes ready,
    /// and with autoCreatePlayer it asks for player 0, which the server spawns from playerPrefab at
    /// the next start position (taken in turn). Scene changes only record networkSceneName.
    /// </summary>
    public class NetworkManager : MonoBehaviour
    {
        private static readonly List<Transform> s_StartPositions = new List<Transform>();
        private static int s_StartPositionIndex;

        public static NetworkManager singleton;
        public static string networkSceneName = "";

        public string networkAddress = "localhost";
        public int networkPort = 7777;
        public int maxConnections = 4;
        public float maxDelay = 0.01f;
        public bool autoCreatePlayer = true;
        public GameObject playerPrefab;
        public string offlineScene = "";
        public string onlineScene = "";
        public string matchHost = "";
        public int matchPort = 443;

        public bool isNetworkActive;
        public NetworkClient client;

        public static List<Transform> startPositions
        {
            get { return s_StartPositions; }
        }

        public static void RegisterStartPosition(Transform start)
        {
            s_StartPositions.Add(start);
        }

        public static void UnRegisterStartPosition(Transform start)
        {
            s_StartPositions.Remove(start);
        }

        /// <summary>Player objects across all server connections.</summary>
        public int numPlayers
        {
            get
            {
                int count = 0;
                foreach (NetworkConnection conn in NetworkServer.connections)
                {
                    foreach (PlayerController player in conn.playerControllers)
                    {
                        if (player.IsValid)
                            count++;
                    }
                }
                return count;
            }
        }

        void Awake()
        {
            if (singleton == null)
                singleton = this;
        }

        void OnDestroy()
        {
            if (singleton == this)
                singleton = null;
        }

        public bool StartServer()
        {
            if (!NetworkServer.Listen(networkPort))
                return false;
            NetworkServer.RegisterHandler(MsgType.Disconnect, msg => OnServerDisconnect(msg.conn));
            isNetworkActive = true;
            if (!string.IsNullOrEmpty(onlineScene) && onlineScene != networkSceneName)
                ServerChangeScene(onlineScene);
            return true;
        }

        public NetworkClient StartClient()
        {
            isNetworkActive = true;
            client = new NetworkClient();
            client.RegisterHandler(MsgType.Connect, msg => OnClientConnect(msg.conn));
            client.Connect(networkAddress, networkPort);
            return client;
        }

        /// <summary>A server plus a client of it in this process.</summary>
        public virtual NetworkClient StartHost()
        {
            if (!StartServer())
                return null;
            client = new NetworkClient();
            client.RegisterHandler(MsgType.Connect, msg => OnClientConnect(msg.conn));
            client.ConnectLocalServer();
            return client;
        }

        public void StopServer()
        {
            if (!NetworkServer.active)
                return;
            NetworkServer.Shutdown();
            isNetworkActive = false;
            if (!string.IsNullOrEmpty(offlineScene))
                ServerChangeScene(offlineScene);
        }

        public void StopClient()
        {
            if (client != null)
            {
                client.Shutdown();
                client = null;
            }
            isNetworkActive = false;
        }

        public void StopHost()
        {
            StopServer();
            StopClient();
        }

        /// <summary>Marks every client not ready and records the new scene name.</summary>
        public virtual void ServerChangeScene(string newSceneName)
        {
            if (string.IsNullOrEmpty(newSceneName))
            {
                Debug.LogError("ServerChangeScene empty scene name");
                return;
            }
            NetworkServer.SetAllClientsNotReady();
            networkSceneName = newSceneName;
        }

        /// <summary>Keeps the matchmaker address; the https flag is not used here.</summary>
        public void SetMatchHost(string newHost, int port, bool https)
        {
            matchHost = newHost;
            matchPort = port;
        }

        /// <summary>The online matchmaker service is not available in this build.</summary>
        public void StartMatchMaker()
        {
            Debug.LogWarning("NetworkManager: the matchmaker service is not available.");
        }

        public void StopMatchMaker()
        {
        }

        /// <summary>The registered start positions in turn; null when there are none.</summary>
        public Transform GetStartPosition()
        {
            s_StartPositions.RemoveAll(t => t == null);
            if (s_StartPositions.Count == 0)
                return null;
            Transform start = s_StartPositions[s_StartPositionIndex % s_StartPositions.Count];
            s_StartPositionIndex = (s_StartPositionIndex + 1) % s_StartPositions.Count;
            return start;
        }

        /// <summary>Spawns playerPrefab for the connection at the next start position.</summary>
        public virtual void OnServerAddPlayer(NetworkConnection conn, short playerControllerId)
        {
            if (playerPrefab == null)
            {
                Debug.LogError("The PlayerPrefab is empty on the NetworkManager.");
                return;
            }
            Transform start = GetStartPosition();
            GameObject player = start != null
                ? (GameObject)Instantiate(playerPrefab, start.position, start.rotation)
                : (GameObject)Instantiate(playerPrefab, Vector3.zero, Quaternion.identity);
            NetworkServer.AddPlayerForConnection(conn, player, playerControllerId);
        }

        public virtual void OnServerDisconnect(NetworkConnection conn)
        {
            NetworkServer.DestroyPlayersForConnection(conn);
        }

        public virtual void OnClientConnect(NetworkConnection conn)
        {
            if (!ClientScene.ready)
                ClientScene.Ready(conn);
            if (autoCreatePlayer)
                ClientScene.AddPlayer(0);
        }
    }
}
