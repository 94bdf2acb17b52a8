/*
 * Holds a player's connection and ID numbers, with no logic here to fill them.
 */
using Mirror;

public class PlayerClientNetworkDatas : NetworkBehaviour
{
    public NetworkConnectionToClient PlayerConn;
    public int ConnectionId;
    public int PlayerIdNumber;
}
