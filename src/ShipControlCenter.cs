/*
 * Server-side gate for ship verdicts: the first PressButton command sets a synced pressed flag and
 * forwards the verdict to the ship manager. Later presses are dropped until ResetButtons clears
 * the flag.
 */
using Mirror;
using UnityEngine;

public class ShipControlCenter : NetworkBehaviour
{
    #region GENERAL METHODS

    [field: Header("Button Settings")]
    [SerializeField, SyncVar] private bool m_IsButtonPressed;
    public bool IsButtonPressed => m_IsButtonPressed;

    // Instance
    public static ShipControlCenter Instance { get; private set; }

    private void Awake()
    {
        if(Instance == null) Instance = this;
    }

    private void OnDestroy()
    {
        if (Instance == this) Instance = null;
    }

    /// <summary>
    /// Any client may call this because authority is not required; the body runs on the server.
    /// </summary>
    [Command(requiresAuthority = false)]
    public void PressButton(ShipStatus _shipStatus)
    {
        // A verdict that reaches the server after another one for the same check is dropped.
        if (m_IsButtonPressed) return;
        m_IsButtonPressed = true;

        ShipManager.Instance.FinishShipCheck(_shipStatus);
    }

    public void ResetButtons()
    {
        this.m_IsButtonPressed = false;
    }

    #endregion
}
