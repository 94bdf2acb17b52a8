/*
 * Ties services to this object's lifetime: registration runs in Awake, and
 * ServiceLocator.ResetServices runs in OnDestroy.
 */
using UnityEngine;

public class ServiceManager : MonoBehaviour
{
    private void Awake()
    {
        RegisterServices();
    }

    private void OnDestroy()
    {
        UnregisterServices();
    }

    private void RegisterServices()
    {

    }
    
    private void UnregisterServices()
    {
        ServiceLocator.ResetServices();
    }
}
