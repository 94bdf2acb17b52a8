/*
 * Registers a scene-wide Instance and, in Awake, hides the cursor and locks it to the center of
 * the game view.
 */
using UnityEngine;

public class UIManager : MonoBehaviour
{
    public static UIManager Instance { get; private set; }

    private void Awake()
    {
        if (Instance == null) Instance = this;
        Cursor.visible = false;
        Cursor.lockState = CursorLockMode.Locked;
    }

    private void OnDestroy()
    {
        if (Instance == this) Instance = null;
    }
}
