using Mirror;
using UnityEngine;

/// <summary>
/// A player's character, linked both ways with its owner and placed at the scene's spawn point.
/// </summary>
public class CharacterHandler : NetworkBehaviour
{
    [Header("Owner")]
    [SerializeField, SyncVar] private PlayerClientHandler m_OwnerPlayer;
    public PlayerClientHandler OwnerPlayer => m_OwnerPlayer;

    public void SetOwnerPlayer(PlayerClientHandler _player)
    {
        m_OwnerPlayer = _player;
        _player.SetCharacterHandler(this);

        transform.position = SceneReferencesManager.Instance.SpawnTransform.position;
    }
}
