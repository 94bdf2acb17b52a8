/*
 * Runs the server-side ship inspection loop. It spawns a ship, sails it to the inspection point,
 * fills a displayed copy of its data with one field altered when the ship is fake, and records the
 * expected verdict in a replicated status. When the player gives a verdict, the ship leaves by the
 * passing point or the returning path. Once that move ends, the ship is destroyed and the next one
 * is spawned.
 */
using System.Collections.Generic;
using System.Linq;
using DG.Tweening;
using Mirror;
using UnityEngine;

public class ShipManager : NetworkBehaviour
{
    [Header("Current Ship")]
    [SerializeField] private ShipHandler m_CurrentShip;

    [Header("Ship Transforms")]
    [SerializeField] private List<Transform> m_ShipTransforms = new List<Transform>();

    [SerializeField] private List<Transform> m_ReturningTransforms = new List<Transform>();

    [Header("System Ship Data")]
    [SerializeField] private ShipData m_SpawnedShipData;

    [Header("Ships")]
    [SerializeField] private List<ShipHandler> m_Ships = new List<ShipHandler>();



    [Header("Ship Status")]
    [SyncVar][SerializeField] private ShipStatus m_CurrentShipStatus;
    public ShipStatus CurrentShipStatus => m_CurrentShipStatus;

    [Range(0f, 1f)]
    [SerializeField] private float m_FakeShipChance;
    
    [Header("Settings")]
    private Tween m_ShipInitialMoveTween;
    [Header("Settings")]
    private Tween m_ShipMoveTween;

    public static ShipManager Instance { get; private set; }

    private void Awake()
    {
        if (Instance == null) Instance = this;
    }

    private void OnDestroy()
    {
        if (Instance == this) Instance = null;
    }

    private void Update()
    {
        if (!isServer) return;

        // Space starts the loop only while no ship is in its cycle.
        if (Input.GetKeyDown(KeyCode.Space) && m_CurrentShip == null)
        {
            DetermineShipState();
        }
    }

    public void DetermineShipState()
    {
        SpawnAShip();

        float randomValue = Random.Range(0f, 1f);
        // Float Random.Range includes both ends. With m_FakeShipChance at 0.3, a draw of 0.25
        // gives a fake ship and 0.3 or above gives a genuine one; a chance of 0 never gives a fake
        // ship.
        GiveShipDatas(randomValue < m_FakeShipChance);
    }

    public void SpawnAShip()
    {
        // Uses the first prefab in m_Ships and spawns it with no owning client.
        ShipHandler tempShip = Instantiate(m_Ships[0]);
        NetworkServer.Spawn(tempShip.gameObject);
        m_CurrentShip = tempShip;

        // That is only for server!!!
        m_CurrentShip.gameObject.transform.position = m_ShipTransforms[0].position;
        m_CurrentShip.ShipDataController.InitializeShip();

        // Moves from point 0 to point 1; the ship's data is set before GiveShipDatas copies it, and
        // the control buttons are reset once it arrives.
        m_ShipInitialMoveTween = m_CurrentShip.ShipController.MoveShip(m_ShipTransforms[1]);
        m_ShipInitialMoveTween.OnComplete(() =>
        {
            ShipControlCenter.Instance.ResetButtons();
        }
        );
    }

    public void GiveShipDatas(bool _isFakeShip)
    {
        ShipData shipData = m_CurrentShip.ShipDataController.ShipData;

        // A fake ship is to be rejected, a genuine one passed.
        m_CurrentShipStatus = _isFakeShip ? ShipStatus.Rejected : ShipStatus.Passed;

        CreateRandomInfo(shipData, _isFakeShip);
    }

    private void CreateRandomInfo(ShipData _originalShipData, bool _isFakeShip)
    {
        // Every field is copied first, so a genuine ship's displayed data matches its own; only
        // then does a fake ship get one field replaced.
        m_SpawnedShipData.SetAllDatas(
            _originalShipData.TargetPoint, 
            _originalShipData.CargoType,
            _originalShipData.ShipColor,
            _originalShipData.ShipFlag,
            _originalShipData.ShipImoId,
            _originalShipData.ShipBelongPort,
            _originalShipData.ShipType,
            _originalShipData.MaxCrewCount,
            _originalShipData.MaxShipWeight,
            _originalShipData.ShipDimensions
            );

        if (!_isFakeShip) return;

        // The integer overload excludes its upper bound, so the draw is 0 to 3 and one of target
        // point, cargo type, color or flag is replaced by a different value.
        switch (Random.Range(0, 4))
        {
            case 0:
                m_SpawnedShipData.SetTargetPoint(GetRandomEnumValueExcept<Buoys>(_originalShipData.TargetPoint));
                break;

            case 1:
                m_SpawnedShipData.SetCargoType(GetRandomEnumValueExcept<CargoTypes>(_originalShipData.CargoType));
                break;

            case 2:
                m_SpawnedShipData.SetShipColor(GetRandomEnumValueExcept<ShipColors>(_originalShipData.ShipColor));
                break;

            case 3:
                m_SpawnedShipData.SetShipFlag(GetRandomEnumValueExcept<ShipFlag>(_originalShipData.ShipFlag));
                break;

            case 4:
                m_SpawnedShipData.SetImoId(GetRandomImoId(_originalShipData.ShipImoId));
                break;

            case 5:
                m_SpawnedShipData.SetShipPort(GetRandomEnumValueExcept<ShipPorts>(_originalShipData.ShipBelongPort));
                break;

            case 6:
                m_SpawnedShipData.SetShipType(GetRandomEnumValueExcept<ShipTypes>(_originalShipData.ShipType));
                break;

            case 7:
                m_SpawnedShipData.SetCrewCount(GetRandomValue(_originalShipData.MaxCrewCount));
                break;

            case 8:
                m_SpawnedShipData.SetShipWeight(GetRandomValue(_originalShipData.MaxShipWeight));
                break;

            case 9:
                m_SpawnedShipData.SetShipDimensions(GetRandomShipDimensions(_originalShipData.ShipDimensions));
                break;
        }
    }

    /// <summary>
    /// Lists every value of the enum, removes the first one equal to _exclude and picks at random
    /// among the rest; for values A, B, C with B excluded, the result is A or C. If nothing is
    /// left, it returns default.
    /// </summary>
    public T GetRandomEnumValueExcept<T>(T _exclude) where T : struct, System.Enum
    {
        List<T> values = new List<T>((T[])System.Enum.GetValues(typeof(T)));
        values.Remove(_exclude);

        if (values.Count == 0) return default;

        int randomIndex = Random.Range(0, values.Count);
        return values[randomIndex];
    }

    public int GetRandomValue(int _value)
    {
        // The integer range excludes its upper bound, so a value of 20 gives 20 to 34.
        return Random.Range(_value, _value + 15);
    }

    public int GetRandomImoId(int _value)
    {
        // Draws a four-digit ID from 1000 to 9999. A draw equal to _value is redrawn below it, and
        // a 1000 is redrawn from 1001 upward.
        int randomImoId = Random.Range(1000, 10000);

        if (randomImoId == _value)
        {
            randomImoId = Random.Range(1000, _value);
        }

        // Eğer default olan 1000 sayısı seçilirse onu 1001 olarak değiştiriyoruz.
        if (randomImoId == 1000) randomImoId = Random.Range(1001, 10000);


        return randomImoId;
    }

    public Vector2 GetRandomShipDimensions(Vector2 _shipDimensions)
    {
        // Float Random.Range can return exactly 20, which the wrap to 5 below handles. A matching
        // pair such as (12.5, 8) against (12.5, 8) has X raised to 13.5.
        float randomX = Random.Range(5f, 20f);
        float randomY = Random.Range(5f, 20f);

        // Eğer random değerler _shipDimensions'a eşitse X değerini değiştir
        if (Mathf.Approximately(randomX, _shipDimensions.x) && Mathf.Approximately(randomY, _shipDimensions.y))
        {
            randomX = randomX >= 20f ? 5f : randomX + 1f;
        }

        return new Vector2(randomX, randomY);
    }

    /// <summary>
    /// Takes the player's verdict: Passed sends the ship to the third ship point and anything else
    /// along the returning path. The verdict is then compared with the expected status only to
    /// choose which message is logged.
    /// </summary>
    public void FinishShipCheck(ShipStatus _shipStatus)
    {
        switch (_shipStatus)
        {
            case ShipStatus.Passed:
                m_ShipMoveTween = m_CurrentShip.ShipController.MoveShip(m_ShipTransforms[2]);
                break;

            default:
                m_ShipMoveTween = m_CurrentShip.ShipController.MoveShip(m_ReturningTransforms);
                break;
        }

        if (m_CurrentShipStatus == _shipStatus)
        {
            Debug.Log("Doğru Bildin");
        }
        else
        {
            Debug.Log("Hata yaptın.");
        }

        // On completion it destroys the ship on the server and clients, clears m_CurrentShip and
        // starts the next cycle right away, so after the first Space press the loop runs on its
        // own.
        m_ShipMoveTween.OnComplete(() =>
        {
            NetworkServer.Destroy(m_CurrentShip.gameObject);
            m_CurrentShip = null;

            DetermineShipState();
        });
    }
}
