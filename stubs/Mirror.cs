// Stand-in for Mirror: a host, the server and its own client in one process. Clients join through
// NetworkServer.Connect and leave through their connection's Disconnect; every spawn and destroy is
// seen by the host's client at once, and a Command runs at once on the host.
using UnityEngine;

namespace Mirror
{
    [AttributeUsage(AttributeTargets.Field)] public class SyncVarAttribute : Attribute { }
    public class CommandAttribute : Attribute { public bool requiresAuthority = true; }

    public class NetworkConnectionToClient
    {
        public readonly int connectionId;
        public NetworkConnectionToClient(int _connectionId) { connectionId = _connectionId; }

        public void Disconnect()
        {
            NetworkServer.connections.Remove(connectionId);
            NetworkManager.singleton.OnServerDisconnect(this);
        }
    }

    public class NetworkBehaviour : MonoBehaviour
    {
        public bool isServer => NetworkServer.active;
        public NetworkConnectionToClient connectionToClient { get; internal set; }
        public virtual void OnStartClient() { }
        public virtual void OnStopClient() { }
    }

    public class NetworkManager : MonoBehaviour
    {
        public static NetworkManager singleton { get; private set; }
        public GameObject playerPrefab;

        public virtual void Awake() => singleton = this;

        public virtual void OnDestroy()
        {
            NetworkServer.Shutdown();
            singleton = null;
        }

        /// <summary>
        /// Starts the server and connects the host's own client.
        /// </summary>
        public void StartHost()
        {
            NetworkServer.active = true;
            NetworkServer.Connect();
        }

        public virtual void OnServerAddPlayer(NetworkConnectionToClient _conn) => NetworkServer.AddPlayerForConnection(_conn, Instantiate(playerPrefab));

        public virtual void OnServerDisconnect(NetworkConnectionToClient _conn) => NetworkServer.DestroyPlayerForConnection(_conn);
    }

    public static class NetworkServer
    {
        public static bool active;
        public static readonly Dictionary<int, NetworkConnectionToClient> connections = new();
        private static readonly List<GameObject> s_Spawned = new();
        private static int s_NextConnectionId;

        /// <summary>
        /// A client connects and asks for its player.
        /// </summary>
        public static NetworkConnectionToClient Connect()
        {
            var conn = new NetworkConnectionToClient(s_NextConnectionId++);
            connections[conn.connectionId] = conn;
            NetworkManager.singleton.OnServerAddPlayer(conn);
            return conn;
        }

        public static void AddPlayerForConnection(NetworkConnectionToClient _conn, GameObject _player) => Spawn(_player, _conn);

        public static void Spawn(GameObject _object, NetworkConnectionToClient _ownerConnection = null)
        {
            s_Spawned.Add(_object);
            foreach (NetworkBehaviour b in _object.GetComponentsInChildren<NetworkBehaviour>())
            {
                b.connectionToClient = _ownerConnection;
                b.OnStartClient();
            }
        }

        public static void Destroy(GameObject _object)
        {
            s_Spawned.Remove(_object);
            foreach (NetworkBehaviour b in _object.GetComponentsInChildren<NetworkBehaviour>()) b.OnStopClient();
            UnityEngine.Object.Destroy(_object);
        }

        /// <summary>
        /// Destroys every object the connection owns, its player first.
        /// </summary>
        public static void DestroyPlayerForConnection(NetworkConnectionToClient _conn)
        {
            foreach (GameObject go in s_Spawned.Where(g => g.GetComponent<NetworkBehaviour>()?.connectionToClient == _conn).ToList()) Destroy(go);
        }

        internal static void Shutdown()
        {
            active = false;
            connections.Clear();
            s_Spawned.Clear();
            s_NextConnectionId = 0;
        }
    }
}
