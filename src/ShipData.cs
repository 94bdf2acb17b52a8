/*
 * Synced record of one ship's traits: each field is a SyncVar, so values set on the server reach
 * clients, which read them through the getters. InitShipDatas fills only the randomizable traits
 * (buoy, cargo, colour, flag, port and IMO id) and leaves type, weight, crew and dimensions as set
 * in the inspector. SetAllDatas overwrites all ten fields, and the single setters change one at a
 * time.
 */
using Mirror;
using UnityEngine;
public class ShipData : NetworkBehaviour
{

    [field: Header("Datas")]
    [field: Space(2f)]

    [field: Header("Datas Will Setted In Runtime")]
    [SerializeField, SyncVar] private Buoys m_TargetPoint;
    [SerializeField, SyncVar] private CargoTypes m_CargoType;
    [SerializeField, SyncVar] private ShipColors m_ShipColor;
    [SerializeField, SyncVar] private ShipFlag m_ShipFlag;

    [field: Space(1f)]
    [field: Header("Identity From Country")]
    [SerializeField, SyncVar] private int m_ShipImoId;
    [SerializeField, SyncVar] private ShipPorts m_ShipBelongPort;

    [field: Space(1f)]
    [field: Header("Datas Setted")]
    [SerializeField, SyncVar] private ShipTypes m_ShipType;
    [SerializeField, SyncVar] private int m_MaxShipWeight;
    [SerializeField, SyncVar] private int m_MaxCrewCount;
    [field: Tooltip("X Length, Y Width")]
    [SerializeField, SyncVar] private Vector2 m_ShipDimensions;

    public Buoys TargetPoint => m_TargetPoint;
    public CargoTypes CargoType => m_CargoType;
    public ShipColors ShipColor => m_ShipColor;
    public ShipFlag ShipFlag => m_ShipFlag;
    public int ShipImoId => m_ShipImoId;
    public ShipPorts ShipBelongPort => m_ShipBelongPort;
    public ShipTypes ShipType => m_ShipType;
    public int MaxCrewCount=> m_MaxCrewCount;
    public int MaxShipWeight => m_MaxShipWeight;
    public Vector2 ShipDimensions => m_ShipDimensions;

    /// <summary>
    /// In this method the port argument comes before the IMO id, but in SetAllDatas it comes after
    /// it.
    /// </summary>
    public void InitShipDatas(Buoys _targetBuoy, CargoTypes _cargoType, ShipColors _shipColor, ShipFlag _shipFlag, ShipPorts _shipBelongPort, int _shipImoId)
    {
        m_TargetPoint = _targetBuoy;
        m_CargoType = _cargoType;
        m_ShipColor = _shipColor;
        m_ShipFlag = _shipFlag;
        m_ShipImoId = _shipImoId;
        m_ShipBelongPort = _shipBelongPort;
    }

    /// <summary>
    /// Crew count is passed before weight, the reverse of the order the fields are declared in.
    /// </summary>
    public void SetAllDatas(Buoys _targetBuoy, CargoTypes _cargoType, ShipColors _shipColor, ShipFlag _shipFlag, int _shipImoId, ShipPorts _shipBelongPort, ShipTypes _shipType, int _crewCount, int _shipWeight, Vector2 _shipDimensions)
    {
        m_TargetPoint = _targetBuoy;
        m_CargoType = _cargoType;
        m_ShipColor = _shipColor;
        m_ShipFlag = _shipFlag;
        m_ShipImoId = _shipImoId;
        m_ShipBelongPort = _shipBelongPort;
        m_ShipType = _shipType;
        m_MaxCrewCount = _crewCount;
        m_MaxShipWeight = _shipWeight;
        m_ShipDimensions = _shipDimensions;
    }
    

    /// <summary>
    /// Like the bulk methods, these single-field setters reach clients only when they are called on
    /// the server.
    /// </summary>
    public void SetTargetPoint(Buoys _targetBuoy) => this.m_TargetPoint = _targetBuoy;
    public void SetCargoType(CargoTypes _cargoType) => this.m_CargoType = _cargoType;
    public void SetShipColor(ShipColors _shipColor) => this.m_ShipColor = _shipColor;
    public void SetShipFlag(ShipFlag _flag) => this.m_ShipFlag = _flag;
    public void SetImoId(int _id) => this.m_ShipImoId = _id;
    public void SetShipPort(ShipPorts _port) => this.m_ShipBelongPort = _port;
    public void SetShipType(ShipTypes _shipType) => this.m_ShipType = _shipType;
    public void SetCrewCount(int _count) => this.m_MaxCrewCount = _count;
    public void SetShipWeight(int _weight) => this.m_MaxShipWeight = _weight;
    public void SetShipDimensions(Vector2 _dimension) => this.m_ShipDimensions = _dimension;
}
