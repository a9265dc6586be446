// Stand-in for the Unity engine (UnityEngine): Object, GameObject, Component, Transform, MonoBehaviour, attributes.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class RequireComponent : Attribute
    {
        public Type m_Type0, m_Type1, m_Type2;
        public RequireComponent(Type t0, Type t1 = null, Type t2 = null) { m_Type0 = t0; m_Type1 = t1; m_Type2 = t2; }
    }
    [AttributeUsage(AttributeTargets.Field)] public sealed class SerializeField : Attribute { }

    public class Object
    {
        internal bool _destroyed;
        string _name = "";
        public virtual string name { get => _name; set => _name = value; }
        static bool Dead(Object o) => o is null || o._destroyed;
        public static bool operator ==(Object a, Object b) => Dead(a) || Dead(b) ? Dead(a) && Dead(b) : ReferenceEquals(a, b);
        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object o) => !Dead(o);
        public override bool Equals(object o) => o is Object ? ReferenceEquals(this, o) : o == null && _destroyed;
        public override int GetHashCode() => RuntimeHelpers.GetHashCode(this);
        public override string ToString() => name + " (" + GetType().FullName + ")";

        public static Object Instantiate(Object original) => Engine.Instantiate(original, null, null);
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) => Engine.Instantiate(original, position, rotation);
        public static T Instantiate<T>(T original) where T : Object => (T)Engine.Instantiate(original, null, null);
        public static void Destroy(Object obj) => Engine.Destroy(obj);
        public static void DontDestroyOnLoad(Object target)
        {
            var go = target as GameObject ?? (target as Component)?.gameObject;
            if (go != null) go.transform.root.gameObject._dontDestroy = true;
        }
        public static T[] FindObjectsOfType<T>() where T : Object => Engine.FindAll(typeof(T)).Cast<T>().ToArray();
        public static Object[] FindSceneObjectsOfType(Type type) => Engine.FindAll(type);
        public static Object FindObjectOfType(Type type) => Engine.FindAll(type).FirstOrDefault();
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> _comps = new List<Component>();
        internal readonly Transform _tr;
        internal bool _self = true, _template, _dontDestroy, _dying;

        public GameObject(string name) : this(name, false) { }
        internal GameObject(string name, bool template)
        {
            base.name = name;
            _template = template;
            _tr = new Transform { _go = this };
            _comps.Add(_tr);
            if (!template) Engine.Objects.Add(this);
        }

        public Transform transform => _tr;
        public GameObject gameObject => this;
        public bool activeSelf => _self;
        public bool activeInHierarchy => _self && !_template && !_dying && (_tr._parent == null || _tr._parent._go.activeInHierarchy);
        public void SetActive(bool value)
        {
            if (_self == value) return;
            var was = activeInHierarchy;
            _self = value;
            Engine.ActiveChanged(this, was);
        }

        public Component AddComponent(Type type) => Engine.AddComponent(this, type);
        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
        public Component GetComponent(Type type) => _comps.FirstOrDefault(c => type.IsInstanceOfType(c) && !c._destroyed);
        public T GetComponent<T>() => (T)(object)GetComponent(typeof(T));
        public Component[] GetComponents(Type type) => _comps.Where(c => type.IsInstanceOfType(c) && !c._destroyed).ToArray();
        public T[] GetComponents<T>() => GetComponents(typeof(T)).Cast<T>().ToArray();
        public Component GetComponentInChildren(Type type) => GetComponentsInChildren(type, false).FirstOrDefault();
        public T GetComponentInChildren<T>() => (T)(object)GetComponentInChildren(typeof(T));
        public Component[] GetComponentsInChildren(Type type, bool includeInactive = false)
        {
            var list = new List<Component>();
            Collect(type, includeInactive, list);
            return list.ToArray();
        }
        void Collect(Type type, bool inactive, List<Component> list)
        {
            if (!inactive && !_self) return;
            list.AddRange(GetComponents(type));
            foreach (var c in _tr._children) c._go.Collect(type, inactive, list);
        }
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) => GetComponentsInChildren(typeof(T), includeInactive).Cast<T>().ToArray();

        public void SendMessage(string method, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver) => Engine.SendMessage(this, method, value, options);


        /// <summary>By name among active objects, or by "root/child" path.</summary>
        public static GameObject Find(string name)
        {
            // A leading slash is stripped, so "/name" matches any active object of that name at
            // any depth, not only a root one as in Unity.
            var p = name.TrimStart('/');
            var i = p.IndexOf('/');
            foreach (var go in Engine.Objects.ToArray())
            {
                if (!go.activeInHierarchy) continue;
                if (i < 0 && go.name == p) return go;
                if (i > 0 && go._tr._parent == null && go.name == p.Substring(0, i))
                {
                    var t = go._tr.Find(p.Substring(i + 1));
                    if (t != null && t._go.activeInHierarchy) return t._go;
                }
            }
            return null;
        }
    }

    public class Component : Object
    {
        internal GameObject _go;
        public GameObject gameObject => _go;
        public Transform transform => _go?._tr;
        public override string name { get => _go.name; set => _go.name = value; }
        public T GetComponent<T>() => _go.GetComponent<T>();
        public T GetComponentInChildren<T>() => _go.GetComponentInChildren<T>();
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) => _go.GetComponentsInChildren<T>(includeInactive);
        /// <summary>The game's Camera2D hides this with its own.</summary>
        public Camera camera => _go.GetComponent<Camera>();
    }

    public class Behaviour : Component
    {
        internal bool _enabled = true;
        public bool enabled
        {
            get => _enabled;
            set
            {
                if (_enabled == value) return;
                _enabled = value;
                if (this is MonoBehaviour m && m._awoken && _go.activeInHierarchy) Engine.Call(m, value ? "OnEnable" : "OnDisable");
            }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        [NonSerialized] internal bool _awoken, _started;

        public Coroutine StartCoroutine(IEnumerator routine) => Engine.StartCoroutine(this, routine);
        public Coroutine StartCoroutine(string methodName, object value = null)
        {
            var m = Engine.FindMethod(GetType(), methodName, value == null ? 0 : 1);
            if (m == null) { Debug.LogError("Coroutine '" + methodName + "' couldn't be started!"); return null; }
            return Engine.StartCoroutine(this, (IEnumerator)m.Invoke(this, value == null ? null : new[] { value }));
        }
        public void StopAllCoroutines() => Engine.StopCoroutines(this, c => true);
    }

    public class ScriptableObject : Object
    {
        public static ScriptableObject CreateInstance(Type type)
        {
            var o = (ScriptableObject)Activator.CreateInstance(type, true);
            o.name = "";
            Engine.Call(o, "Awake");
            Engine.Call(o, "OnEnable");
            return o;
        }
        public static T CreateInstance<T>() where T : ScriptableObject => (T)CreateInstance(typeof(T));
    }

    public class Transform : Component
    {
        internal Vector3 _lp, _ls = Vector3.one;
        internal Quaternion _lr = Quaternion.identity;
        internal Transform _parent;
        internal readonly List<Transform> _children = new List<Transform>();

        public Vector3 localPosition { get => _lp; set => _lp = value; }
        public Vector3 localScale { get => _ls; set => _ls = value; }
        public Vector3 localEulerAngles { get => _lr.eulerAngles; set => _lr = Quaternion.Euler(value); }
        public Vector3 position { get => _parent == null ? _lp : _parent.TransformPoint(_lp); set => _lp = _parent == null ? value : _parent.InverseTransformPoint(value); }
        public Quaternion rotation { get => _parent == null ? _lr : _parent.rotation * _lr; set => _lr = _parent == null ? value : Quaternion.Inverse(_parent.rotation) * value; }
        public Vector3 eulerAngles { get => rotation.eulerAngles; set => rotation = Quaternion.Euler(value); }
        public Vector3 lossyScale => _parent == null ? _ls : Vector3.Scale(_parent.lossyScale, _ls);
        public Vector3 up { get => rotation * Vector3.up; set => rotation = Quaternion.FromToRotation(Vector3.up, value); }

        public Vector3 TransformPoint(Vector3 p)
        {
            var v = _lp + _lr * Vector3.Scale(_ls, p);
            return _parent == null ? v : _parent.TransformPoint(v);
        }
        public Vector3 InverseTransformPoint(Vector3 p)
        {
            var v = Quaternion.Inverse(_lr) * ((_parent == null ? p : _parent.InverseTransformPoint(p)) - _lp);
            return new Vector3(Div(v.x, _ls.x), Div(v.y, _ls.y), Div(v.z, _ls.z));
        }
        static float Div(float a, float b) => b == 0 ? 0 : a / b;

        /// <summary>Setting it keeps the world position, rotation and scale.</summary>
        public Transform parent { get => _parent; set => SetParent(value); }
        void SetParent(Transform p)
        {
            if (p == _parent) return;
            Vector3 wp = position, ws = lossyScale;
            var wr = rotation;
            var was = _go.activeInHierarchy;
            _parent?._children.Remove(this);
            _parent = p;
            p?._children.Add(this);
            rotation = wr;
            position = wp;
            var s = p == null ? Vector3.one : p.lossyScale;
            _ls = new Vector3(Div(ws.x, s.x), Div(ws.y, s.y), Div(ws.z, s.z));
            Engine.ActiveChanged(_go, was);
        }
        public Transform root => _parent == null ? this : _parent.root;
        public int childCount => _children.Count;
        public Transform GetChild(int index) => _children[index];

        /// <summary>Child by name or "a/b" path (inactive children too).</summary>
        public Transform Find(string name)
        {
            var t = this;
            foreach (var part in name.Split('/'))
            {
                if (part.Length == 0) continue;
                t = part == ".." ? t._parent : t._children.FirstOrDefault(c => c.name == part);
                if (t == null) return null;
            }
            return t;
        }
        public Transform FindChild(string name) => Find(name);
    }
}
