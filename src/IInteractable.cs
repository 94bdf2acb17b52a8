/// <summary>
/// Anything the player can use by looking at it and pressing interact.
/// </summary>
public interface IInteractable
{
    bool CanInteract();
    void OnInteract();
}
