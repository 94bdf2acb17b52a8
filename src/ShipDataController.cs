/*
 * Randomizes a ship's variable traits by picking a uniform value from each enum and an IMO id,
 * then hands them to the linked ShipData.
 */
using System;
using UnityEngine;

public class ShipDataController : MonoBehaviour
{
    [SerializeField] private ShipData m_ShipData;
    public ShipData ShipData => m_ShipData;

    public void InitializeShip()
    {
        this.m_ShipData.InitShipDatas(GetRandomEnumValue<Buoys>(), GetRandomEnumValue<CargoTypes>(), GetRandomEnumValue<ShipColors>(), GetRandomEnumValue<ShipFlag>(), GetRandomEnumValue<ShipPorts>(), UnityEngine.Random.Range(1000, 10000));
    }

    private void LetPrepareShip()
    {

    }

    public T GetRandomEnumValue<T> () where T : Enum
    {
        Array values = Enum.GetValues(typeof(T));
        // The int overload of Range excludes its maximum, so rnd covers every index; for a
        // four-member enum it is 0 to 3.
        int rnd = UnityEngine.Random.Range(0, values.Length);
        return (T)values.GetValue(rnd);
    }
}
