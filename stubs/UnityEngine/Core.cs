// Stand-in for Unity (part: object model - Object, GameObject, Component, Behaviour, MonoBehaviour,
// ScriptableObject, inspector attributes). Not the real engine: a plain model for the console host.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum PrimitiveType { Cube = 3 }

    public class Object
    {
        static int s_nextId;
        [NonSerialized] internal int _id;
        [NonSerialized] internal bool _destroyed;
        string _name = "";

        public Object()
        {
            _id = ++s_nextId;
            if (!(this is GameObject) && !(this is Component)) Engine.RegisterPlain(this);
        }

        public virtual string name { get => _name; set => _name = value ?? ""; }

        internal static bool IsNull(Object o) => o is null || o._destroyed;
        public static bool operator ==(Object a, Object b)
        {
            bool an = IsNull(a), bn = IsNull(b);
            if (an || bn) return an && bn;
            return ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object other) => other is Object o ? this == o : (other == null && IsNull(this));
        public override int GetHashCode() => _id;
        public override string ToString() => IsNull(this) ? "null" : $"{name} ({GetType().FullName})";

        // Clone of a plain (non GameObject) object: a field-by-field copy.
        internal virtual Object CloneAsset()
        {
            var c = (Object)MemberwiseClone();
            c._id = ++s_nextId;
            Engine.RegisterPlain(c);
            return c;
        }

        public static void Destroy(Object obj, float t) => Engine.DestroyLater(obj, t);
        public static void Destroy(Object obj) => Engine.DestroyLater(obj, 0f);
        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? (target as Component)?.gameObject;
            if (go == null) return;
            // As in Unity, only a root object is kept.
            if (go.transform.parent != null) { Debug.LogWarning("DontDestroyOnLoad only works for root GameObjects"); return; }
            go._dontDestroy = true;
        }

        public static T Instantiate<T>(T original) where T : Object => (T)Engine.Clone(original, null, false, false, default, default);
        public static T Instantiate<T>(T original, Transform parent) where T : Object => (T)Engine.Clone(original, parent, false, false, default, default);
        public static T Instantiate<T>(T original, Transform parent, bool worldPositionStays) where T : Object => (T)Engine.Clone(original, parent, worldPositionStays, false, default, default);
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object => (T)Engine.Clone(original, null, false, true, position, rotation);

        public static T FindObjectOfType<T>() where T : Object => (T)FindObjectOfType(typeof(T));
        public static Object FindObjectOfType(Type type)
        {
            foreach (var o in Engine.FindLive(type)) return o;
            return null;
        }
        public static T[] FindObjectsOfType<T>() where T : Object
        {
            var list = new List<T>();
            foreach (var o in Engine.FindLive(typeof(T))) list.Add((T)o);
            return list.ToArray();
        }
    }

    public sealed class GameObject : Object
    {
        [NonSerialized] internal Transform _transform;
        [NonSerialized] internal readonly List<Component> _components = new List<Component>();
        [NonSerialized] internal bool _activeSelf = true;
        [NonSerialized] internal bool _isAssetRoot;
        [NonSerialized] internal bool _dontDestroy;
        [NonSerialized] internal bool _registered;
        string _tag = "Untagged";

        public GameObject() : this("New Game Object") { }
        public GameObject(string name) : this(name, true, false) { }
        internal GameObject(string name, bool register, bool rect)
        {
            this.name = name;
            _transform = rect ? new RectTransform() : new Transform();
            _transform._go = this;
            _components.Add(_transform);
            if (register) Engine.RegisterGameObject(this);
        }

        public Transform transform => _transform;
        /// <summary>
        /// Any string, even an undefined one, is accepted as a tag here, and null becomes
        /// "Untagged". Unity throws for a tag that is not defined in the project's tag list.
        /// </summary>
        public string tag { get => _tag; set => _tag = value ?? "Untagged"; }
        public bool activeSelf => _activeSelf;
        public bool activeInHierarchy
        {
            get
            {
                for (var t = _transform; t != null; t = t._parent) if (!t._go._activeSelf) return false;
                return true;
            }
        }
        internal bool IsAsset
        {
            get
            {
                var t = _transform;
                while (t._parent != null) t = t._parent;
                return t._go._isAssetRoot;
            }
        }
        internal bool IsLive => !_destroyed && activeInHierarchy && !IsAsset;

        public void SetActive(bool value)
        {
            if (_destroyed || _activeSelf == value) return;
            bool was = IsLive;
            _activeSelf = value;
            bool now = IsLive;
            if (!was && now) Engine.Activate(this);
            else if (was && !now) Engine.Deactivate(this);
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
        public Component AddComponent(Type type)
        {
            if (type == typeof(RectTransform) || type == typeof(Transform))
            {
                if (type == typeof(RectTransform) && !(_transform is RectTransform)) _transform.ReplaceWithRect();
                return _transform;
            }
            var c = (Component)Activator.CreateInstance(type, true);
            c._go = this;
            _components.Add(c);
            Engine.OnComponentAdded(c);
            return c;
        }

        public T GetComponent<T>()
        {
            foreach (var c in _components) if (c is T t && !c._destroyed) return t;
            return default;
        }
        public Component GetComponent(Type type)
        {
            foreach (var c in _components) if (type.IsInstanceOfType(c) && !c._destroyed) return c;
            return null;
        }
        public T GetComponentInChildren<T>(bool includeInactive = false)
        {
            foreach (var c in Engine.InChildren(this, typeof(T), includeInactive)) return (T)(object)c;
            return default;
        }
        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            var l = new List<T>();
            foreach (var c in Engine.InChildren(this, typeof(T), includeInactive)) l.Add((T)(object)c);
            return l.ToArray();
        }

        public static GameObject Find(string name)
        {
            if (name == null) return null;
            if (name.Contains("/"))
            {
                string n = name.TrimStart('/');
                int slash = n.IndexOf('/');
                string rootName = slash < 0 ? n : n.Substring(0, slash);
                foreach (var go in Engine.LiveGameObjects())
                {
                    if (go.transform.parent != null || go.name != rootName) continue;
                    if (slash < 0) return go;
                    var t = go.transform.Find(n.Substring(slash + 1));
                    if (t != null && t.gameObject.IsLive) return t.gameObject;
                }
                return null;
            }
            foreach (var go in Engine.LiveGameObjects()) if (go.name == name) return go;
            return null;
        }
        /// <summary>
        /// An undefined tag just gives null here. Unity throws for it. The search only looks at
        /// live scene objects and returns the first one in registration order.
        /// </summary>
        public static GameObject FindGameObjectWithTag(string tag)
        {
            foreach (var go in Engine.LiveGameObjects()) if (go._tag == tag) return go;
            return null;
        }

        public static GameObject CreatePrimitive(PrimitiveType type)
        {
            var go = new GameObject(type.ToString());
            go.AddComponent<MeshFilter>().sharedMesh = new Mesh { name = type.ToString() };
            go.AddComponent<MeshRenderer>().sharedMaterial = new Material((Shader)null) { name = "Default-Material" };
            go.AddComponent<BoxCollider>();
            return go;
        }
    }

    public class Component : Object
    {
        [NonSerialized] internal GameObject _go;
        public GameObject gameObject => _go;
        public Transform transform => _go?._transform;
        public string tag { get => _go.tag; set => _go.tag = value; }
        public override string name { get => _go is null ? base.name : _go.name; set { if (_go is null) base.name = value; else _go.name = value; } }
        public T GetComponent<T>() => _go.GetComponent<T>();
        public T GetComponentInChildren<T>(bool includeInactive = false) => _go.GetComponentInChildren<T>(includeInactive);
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) => _go.GetComponentsInChildren<T>(includeInactive);
    }

    public class Behaviour : Component
    {
        bool _enabled = true;
        public bool enabled
        {
            get => _enabled;
            set
            {
                if (_enabled == value) return;
                _enabled = value;
                if (this is MonoBehaviour mb && !_destroyed && _go != null && _go.IsLive)
                {
                    if (value) Engine.Wake(mb);
                    else Engine.CallDisable(mb);
                }
            }
        }
        public bool isActiveAndEnabled => _enabled && _go != null && _go.activeInHierarchy;
    }

    public class MonoBehaviour : Behaviour
    {
        [NonSerialized] internal bool _awoken, _started, _enableCalled;

        /// <summary>
        /// Only the IEnumerator overload exists here. Unity also offers StartCoroutine(string) and
        /// StartCoroutine(string, object).
        /// </summary>
        public Coroutine StartCoroutine(IEnumerator routine) => Engine.StartCoroutine(this, routine);
    }

    public class ScriptableObject : Object
    {
        public static T CreateInstance<T>() where T : ScriptableObject => (T)CreateInstance(typeof(T));
        public static ScriptableObject CreateInstance(Type type)
        {
            var so = (ScriptableObject)Activator.CreateInstance(type, true);
            Engine.CallPlain(so, "Awake");
            Engine.CallPlain(so, "OnEnable");
            return so;
        }
    }

    // Inspector attributes: markers only.
    [AttributeUsage(AttributeTargets.Field)] public sealed class SerializeField : Attribute { }
    [AttributeUsage(AttributeTargets.Field)] public sealed class HideInInspector : Attribute { }
    public class PropertyAttribute : Attribute { }
    /// <summary>
    /// The tooltip text and the range bounds are dropped here. Unity's TooltipAttribute keeps the
    /// text in its public tooltip field, and RangeAttribute keeps the bounds in its public min and
    /// max fields.
    /// </summary>
    public sealed class TooltipAttribute : PropertyAttribute { public TooltipAttribute(string tooltip) { } }
    public sealed class RangeAttribute : PropertyAttribute { public RangeAttribute(float min, float max) { } }
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class CreateAssetMenuAttribute : Attribute { public string fileName { get; set; } public string menuName { get; set; } }
}
