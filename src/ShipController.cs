/*
 * Moves the ship with DOTween, either straight to one target or along a curve through several
 * points, and returns the tween so callers can attach completion callbacks.
 */
using System.Collections.Generic;
using System.Linq;
using DG.Tweening;
using UnityEngine;

public class ShipController : MonoBehaviour
{
    [Header("Ship Movement Settings")]
    [SerializeField] private float m_ShipSpeed;

    public Tween MoveShip(Transform _targetTransform)
    {
        // SetSpeedBased treats m_ShipSpeed as units per second, so longer trips take longer.
        return transform.DOMove(_targetTransform.position, m_ShipSpeed).SetSpeedBased().SetEase(Ease.Linear);
    }

    public Tween MoveShip(List<Transform> _returningPoints)
    {
        return transform.DOPath(_returningPoints.Select(p => p.position).ToArray(), m_ShipSpeed, PathType.CatmullRom, PathMode.Full3D, 10, null).SetSpeedBased();
    }
}
