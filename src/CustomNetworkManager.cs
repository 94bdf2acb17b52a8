using System.Collections.Generic;
using Mirror;
using UnityEngine;

/// <summary>
/// Network manager that gives each connection a player object and keeps the list of players.
/// </summary>
public class CustomNetworkManager : NetworkManager
{
    [Header("Players")]
    [SerializeField] private List<PlayerClientHandler> m_PlayerList = new List<PlayerClientHandler>();
    public List<PlayerClientHandler> PlayerList => m_PlayerList;

    /// <summary>
    /// Player id numbers count from 1 in joining order.
    /// </summary>
    public override void OnServerAddPlayer(NetworkConnectionToClient _conn)
    {
        GameObject player = Instantiate(playerPrefab);

        PlayerClientNetworkDatas playerNetworkDatas = player.GetComponent<PlayerClientNetworkDatas>();
        playerNetworkDatas.PlayerConn = _conn;
        playerNetworkDatas.ConnectionId = _conn.connectionId;
        playerNetworkDatas.PlayerIdNumber = m_PlayerList.Count + 1;

        NetworkServer.AddPlayerForConnection(_conn, player);
    }

    public void AddPlayerToList(PlayerClientHandler _player)
    {
        m_PlayerList.Add(_player);
    }

    public void RemovePlayerFromList(PlayerClientHandler _player)
    {
        m_PlayerList.Remove(_player);
    }
}
