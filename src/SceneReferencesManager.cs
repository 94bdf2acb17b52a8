/*
 * Exposes the player spawn transform and the HDRP water surface to other code through a static
 * Instance, which the first copy to run Awake claims.
 */
using UnityEngine;
using UnityEngine.Rendering.HighDefinition;

public class SceneReferencesManager : MonoBehaviour
{
    [Header("Spawn Transforms")]
    public Transform SpawnTransform;


    [Header("Water Surface")]
    public WaterSurface WaterSurface;

    public static SceneReferencesManager Instance { get; private set; }

    private void Awake()
    {
        if (Instance == null) Instance = this;
    }

    private void OnDestroy()
    {
        if (Instance == this) Instance = null;
    }
}
