/*
 * Per-player network component that adds itself to the custom network manager's player list when
 * its client starts and removes itself when it stops. It also carries the player's network data
 * and a synced character reference.
 */
using Mirror;
using UnityEngine;

public class PlayerClientHandler : NetworkBehaviour
{
    [field: Header("References")]
    [SerializeField] private PlayerClientNetworkDatas m_PlayerNetworkDatas;

    [field: Header("Character Reference")]
    [SerializeField, SyncVar] private CharacterHandler m_CharacterHandler;

    [field: Header("Dependencies")]
    private CustomNetworkManager m_NetworkManager;
    private CustomNetworkManager NetworkManager
    {
        get
        {
            if (m_NetworkManager != null)
            {
                return m_NetworkManager;
            }
            // Resolved lazily from Mirror's singleton and cached; the cast yields null if that
            // singleton is not a CustomNetworkManager.
            return m_NetworkManager = Mirror.NetworkManager.singleton as CustomNetworkManager;
        }
    }

    public PlayerClientNetworkDatas PlayerNetworkDatas => m_PlayerNetworkDatas;
    public CharacterHandler CharacterHandler => m_CharacterHandler;

    #region GENERAL METHODS
    public void SetCharacterHandler(CharacterHandler _character)
    {
        // Because the field is a SyncVar, the value reaches clients only when it is set on the
        // server.
        this.m_CharacterHandler = _character;
    }
    #endregion


    #region MIRROR METHODS

    public override void OnStartClient()
    {
        base.OnStartClient();

        NetworkManager.AddPlayerToList(this);
    }

    public override void OnStopClient()
    {
        base.OnStopClient();

        NetworkManager.RemovePlayerFromList(this);
    }

    #endregion
}
