/*
 * Looks up the move, sprint and interact actions by name in the PlayerInput's action asset and
 * exposes their current values through a scene-wide Instance. The getters only work after Start
 * has assigned these actions.
 */
using UnityEngine;
using UnityEngine.InputSystem;

public class InputManager : MonoBehaviour
{
    public PlayerInput playerInput;
    public InputAction m_MoveAction; // Movement
    public InputAction m_SprintAction; // Sprint

    public InputAction jumpAction; // Jump
    public InputAction flashlightAction; // Flashlight
    public InputAction zoomAction; // Zoom
    public InputAction tabAction; // Tab
    public InputAction m_InteractAction;

    public static InputManager Instance { get; private set; }

    private void Awake()
    {
        if (Instance == null) Instance = this;
    }

    private void OnDestroy()
    {
        if (Instance == this) Instance = null;
    }

    private void Start()
    {
        InitializeInputs();
    }

    private void InitializeInputs()
    {
        m_MoveAction = playerInput.actions["Move"];
        m_SprintAction = playerInput.actions["Sprint"];
        m_InteractAction = playerInput.actions["Interact"];
    }

    public Vector2 GetMoveInput() => m_MoveAction.ReadValue<Vector2>();

    public bool GetSprintInput() => m_SprintAction.IsPressed();

    /// <summary>
    /// triggered is true only in the frame the action fires, so holding the key does not repeat the
    /// interaction.
    /// </summary>
    public bool GetInteractInput() => m_InteractAction.triggered;
}
