/*
 * Interactable that sends its configured verdict to the shared control center and refuses
 * interaction once that center reports a pressed button.
 */
using UnityEngine;

public class ShipControlButton : Interactable
{
    [field: Header("Dependencies")]
    private ShipControlCenter m_ShipControlCenter;

    [field: Header("Settings")]
    [SerializeField] private ShipStatus m_ShipStatus;

    private void Start()
    {
        // Relies on the center having woken first; otherwise this stays null.
        m_ShipControlCenter = ShipControlCenter.Instance;
    }

    public override bool CanInteract()
    {
        return !m_ShipControlCenter.IsButtonPressed;
    }

    public override void OnInteract()
    {
        base.OnInteract();

        m_ShipControlCenter.PressButton(m_ShipStatus);
    }
}
