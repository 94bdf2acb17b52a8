// Stand-in for HDRP's water system (UnityEngine.Rendering.HighDefinition): a plain flat water at its
// transform's height.
using Unity.Mathematics;

namespace UnityEngine.Rendering.HighDefinition
{
    public struct WaterSearchParameters
    {
        public float3 startPositionWS, targetPositionWS;
        public float error;
        public int maxIterations;
    }

    public struct WaterSearchResult
    {
        public float3 projectedPositionWS;
    }

    public class WaterSurface : MonoBehaviour
    {
        public bool ProjectPointOnWaterSurface(WaterSearchParameters _parameters, out WaterSearchResult _result)
        {
            _result = new WaterSearchResult { projectedPositionWS = new Vector3(_parameters.startPositionWS.x, transform.position.y, _parameters.startPositionWS.z) };
            // The search runs from the start point down to the target; water below the target is not found.
            return transform.position.y >= _parameters.targetPositionWS.y;
        }
    }
}
