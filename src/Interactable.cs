using UnityEngine;

/// <summary>
/// Base of the scene's interactables; open to use unless a subclass blocks it.
/// </summary>
public class Interactable : MonoBehaviour, IInteractable
{
    public virtual bool CanInteract()
    {
        return true;
    }

    public virtual void OnInteract()
    {

    }
}
