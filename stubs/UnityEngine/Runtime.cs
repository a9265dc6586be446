// Stand-in for the Unity engine (UnityEngine): frame loop, lifecycle, coroutines, Instantiate/Destroy, Time.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// Runs a single-threaded frame loop over registered GameObjects. Each Step starts pending
    /// components, calls FixedUpdate, Update, coroutines and LateUpdate, then carries out queued
    /// destroys and any pending level load. Instantiate clones a template and remaps references
    /// inside the clone.
    /// </summary>
    public class YieldInstruction { }
    public sealed class WaitForSeconds : YieldInstruction { internal float _s; public WaitForSeconds(float seconds) { _s = seconds; } }
    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour _owner;
        internal IEnumerator _it;
        internal object _wait;
        internal float _until;
        internal int _frame;
        internal bool _done;
    }
    public class AsyncOperation : YieldInstruction
    {
        internal bool _done;
        public bool isDone => _done;
    }

    public static class Time
    {
        public static float timeScale = 1f;
        public static float deltaTime { get; internal set; }
        public static float time { get; internal set; }
        internal static float unscaledTime;
        /// <summary>
        /// This is the sum of the dt values passed to Step, not wall-clock time as in Unity, so it
        /// stays still between frames.
        /// </summary>
        public static float realtimeSinceStartup => unscaledTime;
    }

    internal static class Engine
    {
        internal static readonly List<GameObject> Objects = new List<GameObject>();
        internal static readonly List<Coroutine> Coroutines = new List<Coroutine>();
        static readonly List<Object> _destroys = new List<Object>();
        internal static bool InFrame;
        static int _frame;
        internal static string PendingLevel;
        static readonly Dictionary<(Type, string, int), MethodInfo> _methods = new Dictionary<(Type, string, int), MethodInfo>();
        static readonly Dictionary<string, Type> _types = new Dictionary<string, Type>();

        internal static Type FindType(string name)
        {
            if (_types.TryGetValue(name, out var t)) return t;
            t = AppDomain.CurrentDomain.GetAssemblies().SelectMany(a => { try { return a.GetTypes(); } catch (ReflectionTypeLoadException e) { return e.Types.Where(x => x != null).ToArray(); } })
                .Where(x => x.Name == name || x.FullName == name).OrderBy(x => (typeof(Component).IsAssignableFrom(x) ? 0 : 2) + (x.Namespace == null ? 0 : 1)).FirstOrDefault();
            return _types[name] = t;
        }

        /// <summary>Method by name, any visibility, on the type or its bases; argc -1 = 0 or 1 parameter.</summary>
        internal static MethodInfo FindMethod(Type type, string name, int argc)
        {
            if (_methods.TryGetValue((type, name, argc), out var m)) return m;
            for (var t = type; m == null && t != null && t != typeof(MonoBehaviour) && t != typeof(ScriptableObject); t = t.BaseType)
                m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .Where(x => x.Name == name && (argc < 0 ? x.GetParameters().Length <= 1 : x.GetParameters().Length == argc))
                    .OrderBy(x => x.GetParameters().Length).FirstOrDefault();
            return _methods[(type, name, argc)] = m;
        }

        internal static bool Call(object target, string name, object arg = null, bool withArg = false)
        {
            var m = FindMethod(target.GetType(), name, withArg ? -1 : 0);
            if (m == null) return false;
            try
            {
                var r = m.Invoke(target, m.GetParameters().Length == 0 ? null : new[] { arg });
                if (r is IEnumerator it && target is MonoBehaviour mb) StartCoroutine(mb, it);
            }
            catch (Exception e) { Debug.LogException(e is TargetInvocationException t ? t.InnerException : e); }
            return true;
        }

        internal static Component AddComponent(GameObject go, Type type)
        {
            foreach (RequireComponent r in type.GetCustomAttributes(typeof(RequireComponent), true))
                foreach (var t in new[] { r.m_Type0, r.m_Type1, r.m_Type2 })
                    if (t != null && go.GetComponent(t) == null) AddComponent(go, t);
            var c = (Component)Activator.CreateInstance(type, true);
            c._go = go;
            go._comps.Add(c);
            if (c is MonoBehaviour m && go.activeInHierarchy) Wake(m);
            return c;
        }

        static void Wake(MonoBehaviour m)
        {
            if (!m._awoken) { m._awoken = true; Call(m, "Awake"); }
            if (m._enabled && m._go.activeInHierarchy && !m._destroyed) Call(m, "OnEnable");
        }

        internal static void ActiveChanged(GameObject go, bool was)
        {
            if (go.activeInHierarchy == was) return;
            if (was) Deactivate(go); else Activate(go);
        }
        static void Activate(GameObject go)
        {
            foreach (var c in go._comps.ToArray())
                if (c is MonoBehaviour m && go.activeInHierarchy && !m._destroyed) Wake(m);
            foreach (var t in go._tr._children.ToArray()) if (t._go._self) Activate(t._go);
        }
        static void Deactivate(GameObject go)
        {
            foreach (var c in go._comps.ToArray())
                if (c is MonoBehaviour m && m._awoken) { StopCoroutines(m, x => true); if (m._enabled) Call(m, "OnDisable"); }
            foreach (var t in go._tr._children.ToArray()) if (t._go._self) Deactivate(t._go);
        }

        internal static Object[] FindAll(Type type) => Objects.Where(g => g.activeInHierarchy)
            .SelectMany<GameObject, Object>(g => type == typeof(GameObject) ? new Object[] { g } : g._comps.Where(type.IsInstanceOfType)).ToArray();

        internal static void SendMessage(GameObject go, string method, object value, SendMessageOptions opt)
        {
            var found = false;
            foreach (var c in go._comps.ToArray()) if (c is MonoBehaviour) found |= Call(c, method, value, true);
            if (!found && opt == SendMessageOptions.RequireReceiver) Debug.LogError("SendMessage " + method + " has no receiver!");
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator it)
        {
            if (!owner._go.activeInHierarchy) { Debug.LogError("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!"); return null; }
            var c = new Coroutine { _owner = owner, _it = it };
            Coroutines.Add(c);
            Advance(c);
            return c;
        }
        static void Advance(Coroutine c)
        {
            try
            {
                if (!c._it.MoveNext()) { Finish(c); return; }
            }
            catch (Exception e) { Debug.LogException(e); Finish(c); return; }
            c._frame = _frame;
            var y = c._it.Current;
            if (y is WaitForSeconds w) c._until = Time.time + w._s;
            if (y is IEnumerator nested) y = StartCoroutine(c._owner, nested);
            c._wait = y;
        }
        static void Finish(Coroutine c) { c._done = true; Coroutines.Remove(c); }
        internal static void StopCoroutines(MonoBehaviour owner, Func<Coroutine, bool> match)
        {
            foreach (var c in Coroutines.Where(c => c._owner == (object)owner && match(c)).ToArray()) Finish(c);
        }
        static void RunCoroutines()
        {
            foreach (var c in Coroutines.ToArray())
            {
                if (c._done || c._frame == _frame) continue; // a yield made this frame resumes next frame at the earliest
                if (c._owner._destroyed || !c._owner._go.activeInHierarchy) { Finish(c); continue; }
                var ready = c._wait switch
                {
                    WaitForSeconds _ => Time.time >= c._until,
                    Coroutine x => x._done,
                    WWW x => x.isDone,
                    AsyncOperation x => x.isDone,
                    _ => true,
                };
                if (ready) Advance(c);
            }
        }

        static IEnumerable<MonoBehaviour> Live() => Objects.ToArray().Where(g => g.activeInHierarchy)
            .SelectMany(g => g._comps.ToArray()).OfType<MonoBehaviour>();
        static void Each(string method)
        {
            foreach (var m in Live())
                if (m._started && m._enabled && !m._destroyed && m._go.activeInHierarchy) Call(m, method);
        }

        internal static void Step(float dt)
        {
            InFrame = true;
            _frame++;
            Time.deltaTime = dt * Time.timeScale;
            Time.time += Time.deltaTime;
            Time.unscaledTime += dt;
            Input.BeginFrame();
            WWW.WaitPending(dt);
            for (var pass = 0; pass < 2; pass++)
                foreach (var m in Live())
                    if (!m._started && m._enabled && !m._destroyed && m._go.activeInHierarchy) { m._started = true; Call(m, "Start"); }
            // FixedUpdate runs exactly once per Step with the frame's deltaTime. In Unity it runs
            // on a fixed timestep and can run zero or several times per frame.
            Each("FixedUpdate");
            Each("Update");
            RunCoroutines();
            Each("LateUpdate");
            foreach (var d in _destroys.ToArray()) { _destroys.Remove(d); DestroyNow(d); }
            InFrame = false;
            if (PendingLevel != null) { var l = PendingLevel; PendingLevel = null; LoadLevelNow(l); }
        }

        /// <summary>Inside a frame the level loads at the frame's end, else at once.</summary>
        internal static void LoadLevel(string name)
        {
            if (InFrame) PendingLevel = name; else LoadLevelNow(name);
        }
        static void LoadLevelNow(string name)
        {
            foreach (var g in Objects.Where(g => g._tr._parent == null && !g._dontDestroy).ToArray()) DestroyNow(g);
            EngineHost.SceneBuilder?.Invoke(name);
        }

        /// <summary>At the end of the frame, as in Unity.</summary>
        internal static void Destroy(Object o)
        {
            if (o is null || o._destroyed) return;
            // Objects that are neither GameObjects nor Components are marked destroyed at once
            // here, while Unity delays all Object.Destroy calls until after the current frame.
            if (!(o is GameObject) && !(o is Component)) { o._destroyed = true; return; }
            _destroys.Add(o);
        }
        internal static void DestroyNow(Object o)
        {
            if (o is null || o._destroyed) return;
            if (o is GameObject go)
            {
                if (go.activeInHierarchy) Deactivate(go);
                go._dying = true;
                foreach (var c in go._comps.ToArray()) DestroyNow(c);
                foreach (var t in go._tr._children.ToArray()) DestroyNow(t._go);
                go._tr._parent?._children.Remove(go._tr);
                go._destroyed = go._tr._destroyed = true;
                Objects.Remove(go);
            }
            else if (o is Component c)
            {
                // Destroying a Transform is silently ignored here, whereas Unity logs an error
                // saying this is not allowed.
                if (c is Transform) return;
                if (c is MonoBehaviour m)
                {
                    if (m._awoken && m._enabled && m._go.activeInHierarchy) Call(m, "OnDisable");
                    StopCoroutines(m, x => true);
                    if (m._awoken) Call(m, "OnDestroy");
                }
                c._destroyed = true;
                c._go._comps.Remove(c);
            }
            else o._destroyed = true;
        }

        internal static void Reset()
        {
            foreach (var g in Objects.Where(g => g._tr._parent == null).ToArray()) DestroyNow(g);
            Objects.Clear(); Coroutines.Clear(); _destroys.Clear();
            PendingLevel = null; InFrame = false;
            Time.time = Time.unscaledTime = Time.deltaTime = 0; Time.timeScale = 1;
            Input.Clear();
            Resources.Clear();
        }

        internal static Object Instantiate(Object original, Vector3? pos, Quaternion? rot)
        {
            if (original is null) throw new ArgumentException("The Object you want to instantiate is null.");
            if (original is ScriptableObject so)
            {
                var copy = (Object)Activator.CreateInstance(so.GetType(), true);
                CopyFields(so, copy, new Dictionary<Object, Object>());
                copy.name = so.name + "(Clone)";
                return copy;
            }
            var srcGo = original as GameObject ?? ((Component)original).gameObject;
            var map = new Dictionary<Object, Object>();
            var root = Clone(srcGo, map);
            root.name = srcGo.name + "(Clone)";
            root._tr._lp = pos ?? srcGo._tr.position;
            root._tr._lr = rot ?? srcGo._tr.rotation;
            foreach (var kv in map) if (kv.Key is Component sc && !(sc is Transform)) CopyFields(sc, kv.Value, map);
            foreach (var kv in map) if (kv.Value is GameObject g) { g._template = false; Objects.Add(g); }
            if (root._self) Activate(root);
            return original is GameObject ? root : map[original];
        }
        static GameObject Clone(GameObject src, Dictionary<Object, Object> map)
        {
            var go = new GameObject(src.name, true) { _self = src._self };
            map[src] = go;
            map[src._tr] = go._tr;
            go._tr._lp = src._tr._lp; go._tr._lr = src._tr._lr; go._tr._ls = src._tr._ls;
            foreach (var c in src._comps)
            {
                if (c is Transform) continue;
                var n = (Component)Activator.CreateInstance(c.GetType(), true);
                n._go = go;
                go._comps.Add(n);
                map[c] = n;
            }
            foreach (var t in src._tr._children)
            {
                var child = Clone(t._go, map);
                child._tr._parent = go._tr;
                go._tr._children.Add(child._tr);
            }
            return go;
        }

        static readonly object Skip = new object();
        /// <summary>Copies what Unity serialises: public or [SerializeField] fields of game types, all fields of engine types.</summary>
        internal static void CopyFields(object src, object dst, Dictionary<Object, Object> map)
        {
            for (var t = src.GetType(); t != null && t != typeof(Component) && t != typeof(Object) && t != typeof(object); t = t.BaseType)
            {
                var engine = t.Assembly == typeof(Object).Assembly;
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.IsNotSerialized || f.IsInitOnly || !engine && !f.IsPublic && !f.IsDefined(typeof(SerializeField), true)) continue;
                    var v = CopyValue(f.GetValue(src), map);
                    if (v != Skip) f.SetValue(dst, v);
                }
            }
        }
        static object CopyValue(object v, Dictionary<Object, Object> map)
        {
            if (v == null) return null;
            if (v is Object o) return map.TryGetValue(o, out var m) ? m : o;
            var t = v.GetType();
            if (t.IsValueType || v is string) return v;
            if (v is Array a)
            {
                var c = Array.CreateInstance(t.GetElementType(), a.Length);
                for (var i = 0; i < a.Length; i++) { var e = CopyValue(a.GetValue(i), map); if (e != Skip) c.SetValue(e, i); }
                return c;
            }
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            {
                var l = (IList)Activator.CreateInstance(t);
                foreach (var e in (IList)v) { var x = CopyValue(e, map); l.Add(x == Skip ? null : x); }
                return l;
            }
            if (t.IsSerializable && !(v is Delegate) && t.Assembly != typeof(object).Assembly)
            {
                var c = Activator.CreateInstance(t, true);
                CopyFields(v, c, map);
                return c;
            }
            return Skip;
        }
    }
}
