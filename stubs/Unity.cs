// Stand-in for the Unity engine (UnityEngine, UnityEngine.SceneManagement): not Unity, a plain
// replacement that runs the scripts outside the editor. Objects and components with Awake, Start,
// Update and OnDestroy, a frame loop, prefab cloning, a raycast, keys, scenes by build index.
using System.Collections;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        internal bool m_Destroyed;

        /// <summary>
        /// Clones the original's whole hierarchy; fields that point into it point into the clone.
        /// </summary>
        public static T Instantiate<T>(T _original) where T : Object
        {
            GameObject source = _original as GameObject ?? (_original as Component).gameObject;
            var map = new Dictionary<Object, Object>();
            foreach (GameObject go in source.Tree())
            {
                map[go] = (Object)go.MemberwiseClone();
                foreach (Component c in go.m_Components) map[c] = (Object)c.MemberwiseClone();
            }
            foreach (Object clone in map.Values)
                for (Type t = clone.GetType(); t != typeof(object); t = t.BaseType)
                    foreach (FieldInfo f in t.GetFields(Engine.Fields | BindingFlags.DeclaredOnly))
                        f.SetValue(clone, Remap(f.GetValue(clone), map));
            var root = (GameObject)map[source];
            root.name += "(Clone)";
            Engine.s_Objects.AddRange(root.Tree());
            foreach (MonoBehaviour b in root.GetComponentsInChildren<MonoBehaviour>()) Engine.Awake(b);
            return (T)map[_original];
        }

        private static object Remap(object _value, Dictionary<Object, Object> _map)
        {
            if (_value is Object o) return _map.GetValueOrDefault(o, o);
            Type type = _value?.GetType();
            if (_value is not IList list || !type.IsGenericType || !type.GetGenericArguments()[0].IsAssignableTo(typeof(Object))) return _value;
            var copy = (IList)Activator.CreateInstance(type);
            foreach (object item in list) copy.Add(Remap(item, _map));
            return copy;
        }

        /// <summary>
        /// In this stub the objects are destroyed and OnDestroy runs at once, and a Component
        /// argument throws on the cast. Unity defers destruction to the end of the frame and
        /// removes a component that is passed in.
        /// </summary>
        public static void Destroy(Object _object)
        {
            foreach (GameObject go in ((GameObject)_object).Tree().Where(g => !g.m_Destroyed).ToList())
            {
                go.m_Destroyed = true;
                Engine.s_Objects.Remove(go);
                foreach (MonoBehaviour b in go.m_Components.OfType<MonoBehaviour>())
                {
                    b.m_Destroyed = true;
                    Engine.Send(b, "OnDestroy");
                }
            }
        }
    }

    public class GameObject : Object
    {
        public int layer;
        internal List<Component> m_Components = new();
        public Transform transform { get; private set; }

        public GameObject(string _name)
        {
            name = _name;
            Engine.s_Objects.Add(this);
            transform = AddComponent<Transform>();
        }

        /// <summary>
        /// Only an exact name among scene objects matches here. Unity's Find also accepts hierarchy
        /// paths with '/'.
        /// </summary>
        public static GameObject Find(string _name) => Engine.s_Objects.FirstOrDefault(g => g.name == _name);

        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T { gameObject = this };
            m_Components.Add(component);
            if (component is MonoBehaviour b) Engine.Awake(b);
            return component;
        }

        public T GetComponent<T>() => m_Components.OfType<T>().FirstOrDefault();
        public bool TryGetComponent<T>(out T _component) => (_component = GetComponent<T>()) != null;
        public T[] GetComponentsInChildren<T>() => Tree().SelectMany(g => g.m_Components.OfType<T>()).ToArray();
        internal IEnumerable<GameObject> Tree() => transform.m_Children.SelectMany(c => c.gameObject.Tree()).Prepend(this);
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public bool TryGetComponent<T>(out T _component) => gameObject.TryGetComponent(out _component);
    }

    /// <summary>
    /// Position and rotation relative to the parent, so children move with it.
    /// </summary>
    public class Transform : Component
    {
        internal Transform m_Parent;
        internal List<Transform> m_Children = new();
        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;

        public Transform parent
        {
            get => m_Parent;
            set { m_Parent?.m_Children.Remove(this); m_Parent = value; value?.m_Children.Add(this); }
        }

        public Vector3 position
        {
            // This stub has no scale, so world position uses only the parent's position and
            // rotation. Unity also applies scale.
            get => m_Parent == null ? localPosition : m_Parent.position + m_Parent.rotation * localPosition;
            set => localPosition = m_Parent == null ? value : Quaternion.Inverse(m_Parent.rotation) * (value - m_Parent.position);
        }

        public Quaternion rotation
        {
            get => m_Parent == null ? localRotation : m_Parent.rotation * localRotation;
            set => localRotation = m_Parent == null ? value : Quaternion.Inverse(m_Parent.rotation) * value;
        }

        public Vector3 forward => rotation * Vector3.forward;
    }

    public class MonoBehaviour : Component
    {
        internal bool m_Started;
    }

    public class Camera : Component { }

    public class Collider : Component { }

    public class SphereCollider : Collider
    {
        public float radius = 0.5f;
    }

    public struct Ray
    {
        public Vector3 origin, direction;
        public Ray(Vector3 _origin, Vector3 _direction) { origin = _origin; direction = _direction.normalized; }
    }

    public struct RaycastHit
    {
        public Collider collider;
        public float distance;
    }

    public struct LayerMask
    {
        public int value;
        public static implicit operator int(LayerMask _mask) => _mask.value;
        public static implicit operator LayerMask(int _value) => new LayerMask { value = _value };
    }

    public static class Physics
    {
        /// <summary>
        /// Hits the nearest sphere collider on the mask's layers within the distance.
        /// </summary>
        public static bool Raycast(Ray _ray, out RaycastHit _hit, float _maxDistance, int _layerMask)
        {
            _hit = new RaycastHit { distance = _maxDistance };
            // Only sphere colliders count in this stub. Unity tests every collider type.
            foreach (GameObject go in Engine.s_Objects.Where(g => (_layerMask & 1 << g.layer) != 0))
                foreach (SphereCollider c in go.m_Components.OfType<SphereCollider>())
                {
                    Vector3 offset = _ray.origin - c.transform.position;
                    float b = Vector3.Dot(offset, _ray.direction), d = b * b - Vector3.Dot(offset, offset) + c.radius * c.radius;
                    float distance = -b - MathF.Sqrt(d);
                    if (d >= 0 && distance >= 0 && distance <= _hit.distance) _hit = new RaycastHit { collider = c, distance = distance };
                }
            return _hit.collider != null;
        }
    }

    [AttributeUsage(AttributeTargets.Field)] public class SerializeField : Attribute { }
    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
    public class HeaderAttribute : Attribute { public HeaderAttribute(string _header) { } }
    public class SpaceAttribute : Attribute { public SpaceAttribute(float _height) { } }
    public class TooltipAttribute : Attribute { public TooltipAttribute(string _tooltip) { } }
    public class RangeAttribute : Attribute { public RangeAttribute(float _min, float _max) { } }

    /// <summary>
    /// This stub's Color holds no channels. Unity's Color has r, g, b and a.
    /// </summary>
    public struct Color { }

    /// <summary>
    /// This stub defines only these keys, with values unlike Unity's KeyCode.
    /// </summary>
    public enum KeyCode { Space, A, D, E, S, W, X, LeftShift }

    public enum CursorLockMode { None, Locked }

    public static class Cursor
    {
        public static bool visible = true;
        public static CursorLockMode lockState;
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
    }

    /// <summary>
    /// The keyboard: a key pressed by the start is down and held in the next frame only.
    /// </summary>
    public static class Input
    {
        private static HashSet<KeyCode> s_Down = new(), s_Queued = new();
        public static bool GetKeyDown(KeyCode _key) => s_Down.Contains(_key);
        /// <summary>
        /// In this stub a key counts as held only in the one frame after it is pressed. In Unity,
        /// GetKey stays true for as long as the key is held.
        /// </summary>
        public static bool GetKey(KeyCode _key) => s_Down.Contains(_key);
        public static void Press(KeyCode _key) => s_Queued.Add(_key);
        internal static void NextFrame() => (s_Down, s_Queued) = (s_Queued, new());
    }

    public static class Application
    {
        public static event Action quitting;
        /// <summary>
        /// In this stub Quit just raises quitting at once, even outside a player build.
        /// </summary>
        public static void Quit() => quitting?.Invoke();
    }

    public static class Debug
    {
        public static void Log(object _message) => Console.WriteLine(_message);
    }

    public static class Random
    {
        private static readonly System.Random s_Random = new();
        public static int Range(int _min, int _max) => _min >= _max ? _min : s_Random.Next(_min, _max);
        public static float Range(float _min, float _max) => _min + (float)s_Random.NextDouble() * (_max - _min);
    }

    public static class Mathf
    {
        public static bool Approximately(float _a, float _b) => MathF.Abs(_a - _b) <= 1e-6f * MathF.Max(1f, MathF.Max(MathF.Abs(_a), MathF.Abs(_b)));
    }

    /// <summary>
    /// The player loop: builds scenes, runs frames, and sends the scripts their messages.
    /// </summary>
    public static class Engine
    {
        internal const BindingFlags Fields = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
        internal static readonly List<GameObject> s_Objects = new();
        private static List<MonoBehaviour> s_Loading;

        internal static void Awake(MonoBehaviour _behaviour)
        {
            if (s_Loading != null) s_Loading.Add(_behaviour);
            else Send(_behaviour, "Awake");
        }

        /// <summary>
        /// Destroys the open scene and builds another: all its fields are set before any Awake.
        /// </summary>
        internal static void Load(Action _build)
        {
            s_Objects.ToList().ForEach(Object.Destroy);
            s_Loading = new();
            _build();
            List<MonoBehaviour> loaded = s_Loading;
            s_Loading = null;
            loaded.ForEach(Awake);
        }

        /// <summary>
        /// Takes a built object out of the scene, as a prefab asset that Instantiate clones.
        /// </summary>
        public static void Prefab(GameObject _root)
        {
            foreach (GameObject go in _root.Tree()) s_Objects.Remove(go);
            s_Loading?.RemoveAll(b => !s_Objects.Contains(b.gameObject));
        }

        /// <summary>
        /// Sets a serialized field as the scene file would.
        /// </summary>
        public static T Set<T>(this T _target, string _field, object _value) where T : Object
        {
            Type t = _target.GetType();
            while (t.GetField(_field, Fields) == null) t = t.BaseType;
            t.GetField(_field, Fields).SetValue(_target, _value);
            return _target;
        }

        public static void Frame(float _deltaTime = 1f / 60f)
        {
            Time.deltaTime = _deltaTime;
            Input.NextFrame();
            foreach (MonoBehaviour b in Behaviours().Where(b => !b.m_Started))
            {
                b.m_Started = true;
                Send(b, "Start");
            }
            foreach (MonoBehaviour b in Behaviours()) if (!b.m_Destroyed) Send(b, "Update");
            DG.Tweening.DOTween.Update(_deltaTime);
        }

        public static void Run(float _seconds)
        {
            for (int i = 0; i < _seconds * 60f; i++) Frame();
        }

        private static List<MonoBehaviour> Behaviours() => s_Objects.SelectMany(g => g.m_Components.OfType<MonoBehaviour>()).ToList();

        /// <summary>
        /// An exception thrown by the script is logged and the frame goes on.
        /// </summary>
        internal static void Send(MonoBehaviour _behaviour, string _message)
        {
            try { _behaviour.GetType().GetMethod(_message, Fields)?.Invoke(_behaviour, null); }
            catch (TargetInvocationException e) { Debug.Log(e.InnerException); }
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>
        /// The build settings: each scene's builder at its build index.
        /// </summary>
        public static readonly List<Action> sceneBuilders = new();

        /// <summary>
        /// This stub loads the scene at once. Unity's LoadScene completes in the next frame.
        /// </summary>
        public static void LoadScene(int _sceneBuildIndex) => Engine.Load(sceneBuilders[_sceneBuildIndex]);
    }
}
