/*
 * Makes a ship model ride an HDRP water surface each frame. Each float point is projected onto the
 * water and snapped to its height, and the model eases toward the average of the points that hit.
 * Its rotation eases toward a frame aligned with a normal built from those points.
 */
using System.Collections.Generic;
using Unity.Mathematics;
using UnityEngine;
using UnityEngine.Rendering.HighDefinition;

public class ShipFloatingController : MonoBehaviour
{
    [Header("Water & Float Points")]
    [SerializeField] private WaterSurface m_WaterSurface;
    [SerializeField] private List<Transform> m_FloatPoints = new();

    [Header("Floating Settings")]
    [SerializeField] private float m_FloatStrength;
    [SerializeField] private float m_RotationSpeed;

    [Header("Model")]
    [SerializeField] private GameObject m_ShipModel;

    private WaterSearchParameters m_SearchParameters;
    private WaterSearchResult m_SearchResult;

    private void Start()
    {
        m_WaterSurface = SceneReferencesManager.Instance.WaterSurface;
    }

    private void Update()
    {
        Vector3 avgWaterPos = Vector3.zero;
        int foundPointCount = 0;
        for (int i = 0; i < m_FloatPoints.Count; i++)
        {
            // Getting Informations For Searching
            m_SearchParameters.startPositionWS = m_FloatPoints[i].position;
            m_SearchParameters.targetPositionWS = m_FloatPoints[i].position + Vector3.down * 10f;
            m_SearchParameters.error = 0.01f;
            m_SearchParameters.maxIterations = 8;

            // If Found The Water Surface, Set It
            if (m_WaterSurface.ProjectPointOnWaterSurface(m_SearchParameters, out m_SearchResult))
            {
                Vector3 targetPos = new Vector3(m_FloatPoints[i].position.x, m_SearchResult.projectedPositionWS.y, m_FloatPoints[i].position.z);
                avgWaterPos += targetPos;
                foundPointCount++;
                // The point itself is moved, so the next frame's search starts from the water
                // height found in this one.
                m_FloatPoints[i].position = targetPos;
            }
        }
        // Averages only the points whose search found the water; when none did, the model keeps its
        // place.
        if (foundPointCount > 0)
        {
            avgWaterPos /= foundPointCount;
            // The lerp factor is deltaTime times strength; with a strength of 5 at 60 fps, each
            // frame closes about 8% of the gap.
            m_ShipModel.transform.position = Vector3.Lerp(m_ShipModel.transform.position, avgWaterPos, Time.deltaTime * m_FloatStrength);
        }

        Vector3 waterNormal = Vector3.zero;
        // Fans triangles from point 0: for points A, B, C and D it sums the cross products of
        // (B-A, C-A) and (C-A, D-A); with fewer than three points the normal stays zero.
        for (int i = 1; i < m_FloatPoints.Count - 1; i++)
        {
            Vector3 side1 = m_FloatPoints[i].position - m_FloatPoints[0].position;
            Vector3 side2 = m_FloatPoints[i + 1].position - m_FloatPoints[0].position;
            waterNormal += Vector3.Cross(side1, side2);
        }

        waterNormal.Normalize();
        // The sign of a cross product depends on the points' winding, so the normal is flipped to
        // face upward.
        if (Vector3.Dot(waterNormal, Vector3.up) < 0f) waterNormal = -waterNormal;

        // Keeps the model's heading by projecting its forward direction onto the water plane and
        // using the normal as up.
        Quaternion targetRotation = Quaternion.LookRotation(Vector3.ProjectOnPlane(m_ShipModel.transform.forward, waterNormal).normalized, waterNormal);
        m_ShipModel.transform.rotation = Quaternion.Slerp(m_ShipModel.transform.rotation, targetRotation, Time.deltaTime * m_RotationSpeed);
    }
}
