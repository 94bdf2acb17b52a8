/*
 * Groups a ship's movement, data and floating components so other code can reach all three from
 * one object through read-only properties.
 */
using UnityEngine;

public class ShipHandler : MonoBehaviour
{
    [field: Header("Handler")]
    [SerializeField] private ShipController m_ShipController;
    [SerializeField] private ShipDataController m_ShipDataController;
    [SerializeField] private ShipFloatingController m_ShipFloatingController;

    public ShipController ShipController => m_ShipController;
    public ShipDataController ShipDataController => m_ShipDataController;
    public ShipFloatingController ShipFloatingController => m_ShipFloatingController; 
}
