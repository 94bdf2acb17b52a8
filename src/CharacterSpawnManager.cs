/*
 * Spawns one networked character per player in the network manager's player list, on the server
 * only, giving each player's connection ownership of its character and linking the character back
 * to that player record.
 */
using Mirror;
using UnityEngine;

public class CharacterSpawnManager : NetworkBehaviour
{
    [Header("Character Prefab")]
    [SerializeField] private CharacterHandler m_CharacterHandler;

    [Header("Dependencies")]

    private CustomNetworkManager m_NetworkManager;

    public static CharacterSpawnManager Instance { get; private set; }

    private CustomNetworkManager NetworkManager
    {
        get
        {
            // The cast result is cached; the as-cast gives null when the active singleton is not a
            // CustomNetworkManager, and a null result is looked up again on the next access.
            if(m_NetworkManager != null) return m_NetworkManager;
            return m_NetworkManager = CustomNetworkManager.singleton as CustomNetworkManager;
        }
    }

    private void Awake()
    {
        if (Instance == null) Instance = this;
    }

    private void Start()
    {
        if(isServer)
        {

        }
    }

    private void Update()
    {
        if (!isServer) return;

        if (Input.GetKeyDown(KeyCode.X))
        {
            SpawnCharacters();
        }
    }

    private void OnDestroy()
    {
        if (Instance == this) Instance = null;
    }

    public void SpawnCharacters()
    {
        for (int i = 0; i < NetworkManager.PlayerList.Count; i++)
        {
            CharacterHandler tempCharacter = Instantiate(m_CharacterHandler);

            NetworkConnectionToClient playerConn = NetworkManager.PlayerList[i].PlayerNetworkDatas.PlayerConn;
            // Passing the player's connection makes that client the owner of the new character.
            NetworkServer.Spawn(tempCharacter.gameObject, playerConn);

            tempCharacter.SetOwnerPlayer(NetworkManager.PlayerList[i]);
        }
    }
}
