/*
 * Each frame casts a ray along the camera's forward direction to find an IInteractable within
 * range on the chosen layers. It keeps that object as the current target and calls OnInteract when
 * the interact input fires and the target allows it. Input is read through the InputManager
 * instance cached in Start.
 */
using UnityEngine;

public class InteractionManager : MonoBehaviour
{
    [Header("References")]
    [SerializeField] private Camera m_MainCamera;

    [Header("Settings")]
    [SerializeField] private float m_InteractionDistance;

    [SerializeField] private LayerMask m_InteractionLayerMask;

    [Header("Dependencies")]
    private InputManager m_InputManager;

    private IInteractable m_CurrentInteractable;

    private void Start()
    {
        m_InputManager = InputManager.Instance;
    }

    private void Update()
    {
        RayInteract();

        if(m_CurrentInteractable == null) return;

        if (m_InputManager.GetInteractInput())
        {
            // CanInteract is checked only in the frame the input fires, so a blocked press is
            // dropped and not queued.
            if(!m_CurrentInteractable.CanInteract()) return;
            m_CurrentInteractable.OnInteract();
        }
    }

    private void RayInteract()
    {
        Ray ray = new Ray(m_MainCamera.transform.position, m_MainCamera.transform.forward);
        RaycastHit interactableHit;

        if (m_CurrentInteractable == null)
        {
            if (!Physics.Raycast(ray, out interactableHit, m_InteractionDistance, m_InteractionLayerMask)) return;
            if (!interactableHit.collider.TryGetComponent<IInteractable>(out IInteractable currentInteractable)) return;
            m_CurrentInteractable = currentInteractable;
        }
        else
        {
            if (!Physics.Raycast(ray, out interactableHit, m_InteractionDistance, m_InteractionLayerMask))
            {
                m_CurrentInteractable = null;
                return;
            }

            if (!interactableHit.collider.TryGetComponent<IInteractable>(out IInteractable currentInteractable))
            {
                m_CurrentInteractable = null;
                return;
            }

            // Looking straight from one interactable to another takes two frames: this frame
            // clears the target, and the next frame's cast in the empty branch picks up the new
            // one.
            if (currentInteractable != m_CurrentInteractable)
            {
                m_CurrentInteractable = null;
            }
        }
    }
}
