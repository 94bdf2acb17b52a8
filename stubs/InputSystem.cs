// Stand-in for Unity's Input System package (UnityEngine.InputSystem): a PlayerInput whose actions
// are looked up by name, each action bound to keys of the engine stand-in's keyboard.
namespace UnityEngine.InputSystem
{
    public class PlayerInput : MonoBehaviour
    {
        public InputActionAsset actions;
    }

    public class InputActionAsset
    {
        private readonly InputAction[] m_Actions;
        public InputActionAsset(params InputAction[] _actions) { m_Actions = _actions; }
        public InputAction this[string _name] => m_Actions.First(a => a.name == _name);
    }

    /// <summary>
    /// A button bound to its keys; read as a Vector2, the four keys are up, down, left and right
    /// (a 2D vector composite, normalized).
    /// </summary>
    public class InputAction
    {
        public readonly string name;
        private readonly KeyCode[] m_Keys;

        public InputAction(string _name, params KeyCode[] _keys) { name = _name; m_Keys = _keys; }

        public bool triggered => m_Keys.Any(Input.GetKeyDown);
        public bool IsPressed() => m_Keys.Any(Input.GetKey);

        public T ReadValue<T>() where T : struct
        {
            float Axis(int _positive, int _negative) => (Input.GetKey(m_Keys[_positive]) ? 1 : 0) - (Input.GetKey(m_Keys[_negative]) ? 1 : 0);
            Vector3 value = new Vector3(Axis(3, 2), Axis(0, 1), 0).normalized;
            return (T)(object)new Vector2(value.x, value.y);
        }
    }
}
