// Stand-in for the Unity engine: objects, game objects, components and behaviours, with only the
// members the game's scripts and the host call.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    /// <summary>
    /// Base of everything the engine keeps; a destroyed object reads as null.
    /// </summary>
    public class Object
    {
        private static int _lastInstanceId;
        private readonly int _instanceId = ++_lastInstanceId;
        private string _name;

        internal bool destroyed;

        public virtual string name
        {
            get { return _name; }
            set { _name = value; }
        }

        public int GetInstanceID()
        {
            return _instanceId;
        }

        public static implicit operator bool(Object target)
        {
            return !ReferenceEquals(target, null) && !target.destroyed;
        }

        public static bool operator ==(Object a, Object b)
        {
            if (!a || !b)
            {
                return !a && !b;
            }
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }

        public override bool Equals(object other)
        {
            return other is Object target && this == target;
        }

        public override int GetHashCode()
        {
            return _instanceId;
        }

        /// <summary>
        /// The first component of that type on an active object, or null.
        /// </summary>
        public static Object FindObjectOfType(Type type)
        {
            return PlayerLoop.Find(type).FirstOrDefault();
        }

        /// <summary>
        /// All components of that type on active objects, in an array of that element type.
        /// </summary>
        public static Object[] FindObjectsOfType(Type type)
        {
            Component[] found = PlayerLoop.Find(type).ToArray();
            Array result = Array.CreateInstance(type, found.Length);
            Array.Copy(found, result, found.Length);
            return (Object[])result;
        }

        /// <summary>
        /// Keeps the target's game object when another scene loads.
        /// </summary>
        public static void DontDestroyOnLoad(Object target)
        {
            GameObject gameObject = target as GameObject ?? ((Component)target).gameObject;
            gameObject.keepOnLoad = true;
        }
    }

    public sealed class GameObject : Object
    {
        private readonly List<Component> _components = new List<Component>();
        private bool _activeSelf = true;

        internal bool keepOnLoad;

        public string tag = "Untagged";
        public int layer;

        /// <summary>
        /// Makes the object with a Transform, or a RectTransform when that type is given, and the
        /// other components given.
        /// </summary>
        public GameObject(string name, params Type[] components)
        {
            this.name = name;
            transform = components.Contains(typeof(RectTransform)) ? new RectTransform() : new Transform();
            _components.Add(transform);
            transform.gameObject = this;
            PlayerLoop.Add(this);
            foreach (Type type in components.Where(type => type != typeof(RectTransform)))
            {
                AddComponent(type);
            }
        }

        public Transform transform { get; private set; }

        public bool activeSelf
        {
            get { return _activeSelf; }
        }

        public bool activeInHierarchy
        {
            get { return _activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        internal IEnumerable<Component> components
        {
            get { return _components; }
        }

        public void SetActive(bool value)
        {
            bool wasActive = activeInHierarchy;
            _activeSelf = value;
            if (!wasActive && activeInHierarchy)
            {
                PlayerLoop.Activate(this);
            }
        }

        public Component AddComponent(Type componentType)
        {
            Component component = (Component)Activator.CreateInstance(componentType);
            component.gameObject = this;
            _components.Add(component);
            PlayerLoop.Add(component);
            return component;
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        /// <summary>
        /// The first component that is a T, interfaces included, or null.
        /// </summary>
        public T GetComponent<T>()
        {
            return _components.OfType<T>().FirstOrDefault();
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public Transform transform
        {
            get { return gameObject.transform; }
        }

        public override string name
        {
            get { return gameObject.name; }
            set { gameObject.name = value; }
        }

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }

        /// <summary>
        /// Looks on this object first, then on each parent up to the root.
        /// </summary>
        public T GetComponentInParent<T>()
        {
            for (Transform current = transform; current != null; current = current.parent)
            {
                T found = current.gameObject.GetComponent<T>();
                if (found != null)
                {
                    return found;
                }
            }
            return default(T);
        }
    }

    public class Behaviour : Component
    {
        private bool _enabled = true;

        public bool enabled
        {
            get { return _enabled; }
            set
            {
                bool wasEnabled = _enabled;
                _enabled = value;
                if (!wasEnabled && value && this is MonoBehaviour behaviour)
                {
                    PlayerLoop.Enable(behaviour);
                }
            }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken;
        internal bool started;

        public static void print(object message)
        {
            Debug.Log(message);
        }

        /// <summary>
        /// Runs the routine at once up to its first yield; the player loop resumes it later.
        /// </summary>
        public void StartCoroutine(IEnumerator routine)
        {
            PlayerLoop.StartCoroutine(this, routine);
        }
    }

    public class Transform : Component, IEnumerable
    {
        private Transform _parent;
        private readonly List<Transform> _children = new List<Transform>();

        public Vector3 localPosition { get; set; }

        public Quaternion localRotation { get; set; } = Quaternion.identity;

        public Transform parent
        {
            get { return _parent; }
        }

        public Vector3 position
        {
            get { return _parent == null ? localPosition : _parent.position + _parent.rotation * localPosition; }
            set { localPosition = _parent == null ? value : Quaternion.Inverse(_parent.rotation) * (value - _parent.position); }
        }

        public Quaternion rotation
        {
            get { return _parent == null ? localRotation : _parent.rotation * localRotation; }
            set { localRotation = _parent == null ? value : Quaternion.Inverse(_parent.rotation) * value; }
        }

        public Vector3 forward
        {
            get { return rotation * Vector3.forward; }
        }

        public Vector3 up
        {
            get { return rotation * Vector3.up; }
        }

        /// <summary>
        /// Moves under the new parent and keeps the world position and rotation.
        /// </summary>
        public void SetParent(Transform parent)
        {
            Vector3 worldPosition = position;
            Quaternion worldRotation = rotation;
            if (_parent != null)
            {
                _parent._children.Remove(this);
            }
            _parent = parent;
            if (parent != null)
            {
                parent._children.Add(this);
            }
            position = worldPosition;
            rotation = worldRotation;
        }

        /// <summary>
        /// Moves along this transform's own axes.
        /// </summary>
        public void Translate(Vector3 translation)
        {
            position += rotation * translation;
        }

        public void LookAt(Transform target)
        {
            LookAt(target.position);
        }

        public void LookAt(Vector3 worldPosition)
        {
            LookAt(worldPosition, Vector3.up);
        }

        public void LookAt(Vector3 worldPosition, Vector3 worldUp)
        {
            rotation = Quaternion.LookRotation(worldPosition - position, worldUp);
        }

        public void SetAsLastSibling()
        {
            if (_parent != null)
            {
                _parent._children.Remove(this);
                _parent._children.Add(this);
            }
        }

        /// <summary>
        /// Enumerates the children in sibling order.
        /// </summary>
        public IEnumerator GetEnumerator()
        {
            return _children.ToList().GetEnumerator();
        }
    }

    /// <summary>
    /// A UI element's rectangle, placed by its anchors inside the parent rectangle (the screen for
    /// a root), with its pivot in the middle.
    /// </summary>
    public class RectTransform : Transform
    {
        public Vector2 anchoredPosition { get; set; }
        public Vector2 anchorMin { get; set; } = new Vector2(0.5f, 0.5f);
        public Vector2 anchorMax { get; set; } = new Vector2(0.5f, 0.5f);
        public Vector2 sizeDelta { get; set; }

        /// <summary>
        /// Where the rectangle's middle is on the screen, in pixels from the bottom left.
        /// </summary>
        public Vector2 screenPosition
        {
            get { return ScreenRect(out Vector2 size); }
        }

        private Vector2 ScreenRect(out Vector2 size)
        {
            Vector2 parentSize = new Vector2(Screen.width, Screen.height);
            Vector2 parentCorner = Vector2.zero;
            if (parent is RectTransform parentRect)
            {
                parentCorner = parentRect.ScreenRect(out parentSize) - parentSize * 0.5f;
            }
            size = new Vector2((anchorMax.x - anchorMin.x) * parentSize.x, (anchorMax.y - anchorMin.y) * parentSize.y) + sizeDelta;
            Vector2 anchor = (anchorMin + anchorMax) * 0.5f;
            return parentCorner + new Vector2(anchor.x * parentSize.x, anchor.y * parentSize.y) + anchoredPosition;
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header)
        {
        }
    }
}
