// Stand-in for Unity (part: the engine core - object registry, lifecycle messages, Destroy,
// Instantiate copying, coroutines, the frame loop). Not the real engine: a plain reflection-based model.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.SceneManagement;
#pragma warning disable SYSLIB0050 // NotSerialized / Serializable flags mirror Unity's serialisation rules

namespace UnityEngine
{
    public class YieldInstruction { }
    public sealed class WaitForSeconds : YieldInstruction { internal readonly float _seconds; public WaitForSeconds(float seconds) { _seconds = seconds; } }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour _owner;
        internal IEnumerator _routine;
        internal Coroutine _parent, _child;
        internal bool _done;
        internal int _kind; // 0 next frame, 1 game seconds, 3 child
        internal int _resumeFrame;
        internal double _resumeTime;
    }

    internal static class Engine
    {
        internal static readonly List<GameObject> gameObjects = new List<GameObject>();
        internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        internal static readonly List<Object> plainObjects = new List<Object>();
        internal static readonly List<Collider> colliders = new List<Collider>();
        internal static readonly List<Rigidbody> bodies = new List<Rigidbody>();
        internal static readonly List<Camera> cameras = new List<Camera>();
        internal static readonly List<Playables.PlayableDirector> directors = new List<Playables.PlayableDirector>();
        static readonly List<Coroutine> running = new List<Coroutine>();
        static readonly List<(Object obj, double due)> pendingDestroy = new List<(Object, double)>();
        internal static int deferDepth;
        static readonly List<MonoBehaviour> deferred = new List<MonoBehaviour>();

        // ---------- registry ----------
        internal static void RegisterPlain(Object o) => plainObjects.Add(o);
        internal static void RegisterGameObject(GameObject go) { go._registered = true; gameObjects.Add(go); }
        static void Register(Component c)
        {
            if (c is MonoBehaviour mb) behaviours.Add(mb);
            else if (c is Collider col) colliders.Add(col);
            else if (c is Rigidbody rb) bodies.Add(rb);
            else if (c is Camera cam) cameras.Add(cam);
        }
        internal static void OnComponentAdded(Component c)
        {
            if (!c._go._registered) return;
            Register(c);
            if (c is MonoBehaviour mb && c._go.IsLive) Wake(mb);
        }

        internal static IEnumerable<GameObject> LiveGameObjects()
        {
            foreach (var go in gameObjects.ToArray()) if (go.IsLive) yield return go;
        }
        internal static IEnumerable<Object> FindLive(Type type)
        {
            if (type == typeof(GameObject)) { foreach (var go in LiveGameObjects()) yield return go; yield break; }
            if (typeof(Component).IsAssignableFrom(type) || type.IsInterface)
            {
                foreach (var go in LiveGameObjects())
                    foreach (var c in go._components.ToArray()) if (!c._destroyed && type.IsInstanceOfType(c)) yield return c;
                if (!type.IsInterface) yield break;
            }
            foreach (var o in plainObjects.ToArray()) if (!o._destroyed && type.IsInstanceOfType(o)) yield return o;
        }
        internal static IEnumerable<Object> FindAll(Type type)
        {
            foreach (var go in gameObjects.ToArray())
            {
                if (go._destroyed) continue;
                if (type.IsInstanceOfType(go)) yield return go;
                foreach (var c in go._components.ToArray()) if (!c._destroyed && type.IsInstanceOfType(c)) yield return c;
            }
            foreach (var o in plainObjects.ToArray()) if (!o._destroyed && type.IsInstanceOfType(o)) yield return o;
        }
        internal static IEnumerable<Component> InChildren(GameObject go, Type type, bool includeInactive)
        {
            if (!includeInactive && !go.activeInHierarchy) yield break;
            foreach (var c in go._components.ToArray()) if (!c._destroyed && type.IsInstanceOfType(c)) yield return c;
            foreach (var t in go._transform._children.ToArray())
            {
                if (!includeInactive && !t._go._activeSelf) continue;
                foreach (var c in InChildren(t._go, type, includeInactive)) yield return c;
            }
        }
        static void Tree(GameObject go, List<GameObject> into, bool activeOnly)
        {
            into.Add(go);
            foreach (var t in go._transform._children.ToArray())
                if (!activeOnly || t._go._activeSelf) Tree(t._go, into, activeOnly);
        }

        // ---------- messages ----------
        static readonly Dictionary<(Type, string, int), MethodInfo> messageCache = new Dictionary<(Type, string, int), MethodInfo>();
        internal static MethodInfo FindMessage(Type type, string name, int argc)
        {
            if (messageCache.TryGetValue((type, name, argc), out var mi)) return mi;
            const BindingFlags F = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
            for (var t = type; mi == null && t != null && t != typeof(MonoBehaviour) && t != typeof(ScriptableObject) && t != typeof(object); t = t.BaseType)
                foreach (var m in t.GetMethods(F))
                    if (m.Name == name && !m.IsGenericMethodDefinition && (m.GetParameters().Length == argc || m.GetParameters().Length == 0)) { mi = m; break; }
            messageCache[(type, name, argc)] = mi;
            return mi;
        }
        internal static void Call(MonoBehaviour mb, string name, object arg = null, bool hasArg = false)
        {
            var mi = FindMessage(mb.GetType(), name, hasArg ? 1 : 0);
            if (mi == null) return;
            try
            {
                var r = mi.Invoke(mb, mi.GetParameters().Length == 1 ? new[] { arg } : null);
                // Whatever message is called, if its method returns an IEnumerator, that
                // IEnumerator is started as a coroutine, and this includes Awake and Update. Unity
                // does this for Start, but refuses it for Awake and Update.
                if (r is IEnumerator e && !mb._destroyed && mb._go.IsLive) StartCoroutine(mb, e);
            }
            catch (TargetInvocationException ex) { Debug.LogException(ex.InnerException ?? ex); }
            catch (Exception ex) { Debug.LogException(ex); }
        }
        internal static void CallPlain(Object o, string name)
        {
            var mi = FindMessage(o.GetType(), name, 0);
            if (mi == null) return;
            try { mi.Invoke(o, null); }
            catch (TargetInvocationException ex) { Debug.LogException(ex.InnerException ?? ex); }
        }

        // ---------- lifecycle ----------
        internal static void Wake(MonoBehaviour mb)
        {
            if (deferDepth > 0) { deferred.Add(mb); return; }
            if (mb._destroyed || !mb._go.IsLive) return;
            if (!mb._awoken) { mb._awoken = true; Call(mb, "Awake"); }
            if (!mb._destroyed && mb.enabled && !mb._enableCalled && mb._go.IsLive) { mb._enableCalled = true; Call(mb, "OnEnable"); }
        }
        internal static void CallDisable(MonoBehaviour mb)
        {
            if (!mb._enableCalled) return;
            mb._enableCalled = false;
            Call(mb, "OnDisable");
        }
        internal static void Activate(GameObject go)
        {
            var gos = new List<GameObject>();
            Tree(go, gos, true);
            foreach (var g in gos)
                foreach (var c in g._components.ToArray())
                    if (c is MonoBehaviour mb) Wake(mb);
        }
        internal static void Deactivate(GameObject go)
        {
            var gos = new List<GameObject>();
            Tree(go, gos, false);
            foreach (var g in gos)
                foreach (var c in g._components.ToArray())
                    if (c is MonoBehaviour mb) { StopCoroutines(mb, _ => true); CallDisable(mb); }
        }

        // ---------- destroy ----------
        internal static void DestroyLater(Object o, float t)
        {
            if (Object.IsNull(o)) return;
            pendingDestroy.Add((o, Time.s_time + t));
        }
        static void ProcessDestroys()
        {
            for (int pass = 0; pass < 16; pass++)
            {
                var due = new List<Object>();
                for (int i = 0; i < pendingDestroy.Count; i++)
                    if (pendingDestroy[i].due <= Time.s_time + 1e-6) { due.Add(pendingDestroy[i].obj); pendingDestroy.RemoveAt(i--); }
                if (due.Count == 0) return;
                foreach (var o in due) DestroyNow(o);
            }
        }
        internal static void DestroyNow(Object o)
        {
            if (Object.IsNull(o)) return;
            if (o is GameObject go) DestroyGameObject(go);
            else if (o is Transform) Debug.LogError("Destroying the transform component is not allowed; destroy the GameObject instead.");
            else if (o is Component c)
            {
                if (c is MonoBehaviour mb)
                {
                    StopCoroutines(mb, _ => true);
                    if (c._go.IsLive) CallDisable(mb);
                    if (mb._awoken) Call(mb, "OnDestroy");
                }
                c._destroyed = true;
                c._go._components.Remove(c);
            }
            else { o._destroyed = true; plainObjects.Remove(o); }
        }
        static void DestroyGameObject(GameObject go)
        {
            var gos = new List<GameObject>();
            Tree(go, gos, false);
            if (go.IsLive) Deactivate(go);
            foreach (var g in gos)
                foreach (var c in g._components.ToArray())
                    if (c is MonoBehaviour mb) { StopCoroutines(mb, _ => true); if (mb._awoken && !mb._destroyed) Call(mb, "OnDestroy"); }
            var tr = go._transform;
            if (tr._parent != null) { tr._parent._children.Remove(tr); tr._parent = null; }
            foreach (var g in gos) { g._destroyed = true; foreach (var c in g._components) c._destroyed = true; }
        }
        static void Purge()
        {
            gameObjects.RemoveAll(g => g._destroyed);
            behaviours.RemoveAll(b => b._destroyed);
            colliders.RemoveAll(b => b._destroyed);
            bodies.RemoveAll(b => b._destroyed);
            cameras.RemoveAll(b => b._destroyed);
        }

        // ---------- Instantiate ----------
        internal static Object Clone(Object original, Transform parent, bool worldStays, bool hasPose, Vector3 pos, Quaternion rot)
        {
            if (Object.IsNull(original)) throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject src = original as GameObject ?? (original as Component)?._go;
            var map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            if (src == null)
            {
                Object copy;
                if (original is ScriptableObject)
                {
                    copy = (Object)Activator.CreateInstance(original.GetType(), true);
                    CopyFields(original, copy, typeof(ScriptableObject), map, 0);
                }
                else copy = original.CloneAsset();
                copy.name = original.name + "(Clone)";
                return copy;
            }
            GameObject root = CloneTree(src, map);
            root.name = src.name + "(Clone)";
            foreach (var kv in map)
                if (kv.Key is Component sc) CopyFields(sc, kv.Value, typeof(Component), map, 0);
            Transform rt = root._transform, st = src._transform;
            if (parent != null) { rt._parent = parent; parent._children.Add(rt); }
            if (hasPose) { rt.position = pos; rt.rotation = rot; }
            else if (parent == null || worldStays)
            {
                rt.position = st.position; rt.rotation = st.rotation;
                if (parent != null)
                {
                    Vector3 ws = st.lossyScale, ps = parent.lossyScale;
                    rt._localScale = new Vector3(ps.x == 0 ? 0 : ws.x / ps.x, ps.y == 0 ? 0 : ws.y / ps.y, ps.z == 0 ? 0 : ws.z / ps.z);
                }
            }
            var gos = new List<GameObject>();
            Tree(root, gos, false);
            foreach (var g in gos)
            {
                RegisterGameObject(g);
                foreach (var c in g._components) Register(c);
            }
            if (root.IsLive) Activate(root);
            return map[original];
        }
        static GameObject CloneTree(GameObject src, Dictionary<Object, Object> map)
        {
            var g = new GameObject(src.name, false, src._transform is RectTransform) { tag = src.tag };
            g._activeSelf = src._activeSelf;
            map[src] = g; map[src._transform] = g._transform;
            foreach (var c in src._components)
            {
                if (c is Transform || c._destroyed) continue;
                var n = (Component)Activator.CreateInstance(c.GetType(), true);
                n._go = g; g._components.Add(n); map[c] = n;
            }
            foreach (var t in src._transform._children)
            {
                var cg = CloneTree(t._go, map);
                cg._transform._parent = g._transform;
                g._transform._children.Add(cg._transform);
            }
            return g;
        }
        static bool IsEngineType(Type t) => t.Namespace != null && (t.Namespace.StartsWith("UnityEngine") || t.Namespace.StartsWith("TMPro"));
        const BindingFlags FieldFlags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
        static readonly Dictionary<Type, FieldInfo[]> copyFieldCache = new Dictionary<Type, FieldInfo[]>();

        static FieldInfo[] CopiedFields(Type type, Type stopAt)
        {
            if (copyFieldCache.TryGetValue(type, out var arr)) return arr;
            var l = new List<FieldInfo>();
            for (var t = type; t != null && t != stopAt && t != typeof(object) && t != typeof(Object); t = t.BaseType)
            {
                bool engine = IsEngineType(t);
                foreach (var f in t.GetFields(FieldFlags))
                {
                    if ((f.Attributes & FieldAttributes.NotSerialized) != 0 || f.IsLiteral) continue;
                    if (engine || (!f.IsInitOnly && (f.IsPublic || f.IsDefined(typeof(SerializeField), true)) && Serializable(f.FieldType, true))) l.Add(f);
                }
            }
            return copyFieldCache[type] = l.ToArray();
        }
        static bool Serializable(Type t, bool allowCollection)
        {
            if (t.IsPrimitive || t.IsEnum || t == typeof(string)) return true;
            if (typeof(Object).IsAssignableFrom(t)) return true;
            if (t.IsArray) return allowCollection && t.GetArrayRank() == 1 && Serializable(t.GetElementType(), false);
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return allowCollection && Serializable(t.GetGenericArguments()[0], false);
            if (t.Namespace != null && t.Namespace.StartsWith("System")) return false;
            if (t.IsValueType) return IsEngineType(t) || (t.Attributes & TypeAttributes.Serializable) != 0;
            return (t.Attributes & TypeAttributes.Serializable) != 0 && !t.IsAbstract && !t.IsGenericType && !typeof(Delegate).IsAssignableFrom(t);
        }
        internal static void CopyFields(object src, object dst, Type stopAt, Dictionary<Object, Object> map, int depth)
        {
            foreach (var f in CopiedFields(src.GetType(), stopAt)) f.SetValue(dst, CopyValue(f.GetValue(src), map, depth));
        }
        internal static object CopyValue(object v, Dictionary<Object, Object> map, int depth)
        {
            // A null field stays null in the copy. Unity's serializer, by contrast, gives a null
            // field of a [Serializable] custom class a fresh empty instance when Instantiate
            // copies it.
            if (v == null) return null;
            if (v is Object o) return map.TryGetValue(o, out var m) ? m : o;
            var t = v.GetType();
            if (t.IsValueType || v is string) return v;
            if (depth > 8) return null;
            if (v is Array a)
            {
                if (a.Rank != 1) return a.Clone();
                var na = Array.CreateInstance(t.GetElementType(), a.Length);
                for (int i = 0; i < a.Length; i++) na.SetValue(CopyValue(a.GetValue(i), map, depth + 1), i);
                return na;
            }
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            {
                var nl = (IList)Activator.CreateInstance(t);
                foreach (var e in (IList)v) nl.Add(CopyValue(e, map, depth + 1));
                return nl;
            }
            if (v is IDictionary d && t.IsGenericType)
            {
                var nd = (IDictionary)Activator.CreateInstance(t);
                foreach (DictionaryEntry e in d) nd[e.Key] = CopyValue(e.Value, map, depth + 1);
                return nd;
            }
            if ((t.Attributes & TypeAttributes.Serializable) != 0 && !(t.Namespace ?? "").StartsWith("System") && !typeof(Delegate).IsAssignableFrom(t))
            {
                // The copy is built with the value's runtime type. Unity's serializer, without
                // SerializeReference, uses the field's declared type, so in Unity a subclass value
                // comes back as the base class.
                object n;
                try { n = Activator.CreateInstance(t, true); }
                catch (MissingMethodException) { n = System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(t); }
                CopyFields(v, n, null, map, depth + 1);
                return n;
            }
            return v;
        }

        // ---------- coroutines ----------
        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, Coroutine parent = null)
        {
            if (routine == null) { Debug.LogError("StartCoroutine: routine is null"); return null; }
            if (parent == null && (owner._destroyed || !owner._go.IsLive))
            {
                Debug.LogError($"Coroutine couldn't be started because the the game object '{owner.name}' is inactive!");
                return null;
            }
            var c = new Coroutine { _owner = owner, _routine = routine, _parent = parent };
            running.Add(c);
            Advance(c);
            return c;
        }
        static void Advance(Coroutine c)
        {
            while (!c._done)
            {
                bool moved;
                try { moved = c._routine.MoveNext(); }
                catch (Exception e) { Debug.LogException(e); c._done = true; return; }
                if (!moved) { c._done = true; return; }
                object y = c._routine.Current;
                switch (y)
                {
                    case WaitForSeconds w: c._kind = 1; c._resumeTime = Time.s_time + w._seconds; return;
                    case Coroutine child:
                        if (child._done) continue;
                        c._kind = 3; c._child = child; return;
                    case IEnumerator e:
                        var ch = StartCoroutine(c._owner, e, c);
                        if (ch == null || ch._done) continue;
                        c._kind = 3; c._child = ch; return;
                    default: c._kind = 0; c._resumeFrame = Time.frameCount + 1; return;
                }
            }
        }
        static bool Ready(Coroutine c, bool endOfFrame)
        {
            switch (c._kind)
            {
                case 1: return Time.s_time >= c._resumeTime - 1e-6;
                case 3: return c._child._done;
                default: return !endOfFrame && Time.frameCount >= c._resumeFrame;
            }
        }
        static void TickCoroutines(bool endOfFrame)
        {
            foreach (var c in running.ToArray())
            {
                if (c._done) continue;
                if (c._owner._destroyed || !c._owner._go.IsLive || (c._parent != null && c._parent._done)) { c._done = true; continue; }
                if (Ready(c, endOfFrame)) Advance(c);
            }
            running.RemoveAll(c => c._done);
        }
        internal static void StopCoroutines(MonoBehaviour owner, Predicate<Coroutine> which)
        {
            foreach (var c in running) if (c._owner == (object)owner && which(c)) c._done = true;
            bool changed = true;
            while (changed)
            {
                changed = false;
                foreach (var c in running) if (!c._done && c._parent != null && c._parent._done) { c._done = true; changed = true; }
            }
        }

        // ---------- scenes ----------
        internal static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>();
        internal static string pendingScene;
        internal static LoadSceneMode pendingMode;

        internal static void LoadSceneNow(string name, LoadSceneMode mode)
        {
            if (name == null || !builders.TryGetValue(name, out var build))
            {
                Debug.LogError($"Scene '{name}' couldn't be loaded because it has not been added to the build settings");
                return;
            }
            if (mode == LoadSceneMode.Single)
            {
                foreach (var go in gameObjects.ToArray())
                    if (!go._destroyed && go._transform._parent == null && !go._dontDestroy && !go.IsAsset) DestroyNow(go);
                Purge();
            }
            var scene = new Scene(name);
            SceneManager.s_active = scene;
            deferDepth++;
            try { build(); }
            catch (Exception e) { Debug.LogException(e); }
            finally { deferDepth--; }
            if (deferDepth == 0)
            {
                var list = deferred.ToArray();
                deferred.Clear();
                foreach (var mb in list) Wake(mb);
            }
            SceneManager.RaiseLoaded(scene, mode);
            ProcessDestroys();
        }

        // ---------- frame ----------
        static void ForEachLive(string message, bool needStarted)
        {
            foreach (var mb in behaviours.ToArray())
                if (!mb._destroyed && mb.enabled && (!needStarted || mb._started) && mb._awoken && mb._go.IsLive) Call(mb, message);
        }
        internal static void Frame()
        {
            Time.Advance();
            Input.BeginFrame();
            Purge();
            foreach (var mb in behaviours.ToArray())
                if (!mb._destroyed && !mb._started && mb._awoken && mb.enabled && mb._go.IsLive) { mb._started = true; Call(mb, "Start"); }
            ForEachLive("Update", true);
            foreach (var d in directors.ToArray()) d.Tick(Time.deltaTime);
            directors.RemoveAll(d => d._destroyed || d.state != Playables.PlayState.Playing);
            // FixedUpdate runs exactly once per frame, after Update and the directors, and physics
            // steps by the frame's deltaTime. Unity instead runs FixedUpdate zero or more times
            // per frame at the fixed timestep, before Update.
            ForEachLive("FixedUpdate", true);
            TickCoroutines(false);
            Physics.Step(Time.deltaTime);
            ForEachLive("LateUpdate", true);
            foreach (var cam in cameras.ToArray())
            {
                if (cam._destroyed || !cam.enabled || !cam._go.IsLive) continue;
                foreach (var c in cam._go._components.ToArray()) if (c is MonoBehaviour mb && mb.enabled && mb._awoken) Call(mb, "OnPreRender");
                foreach (var c in cam._go._components.ToArray()) if (c is MonoBehaviour mb && mb.enabled && mb._awoken && !mb._destroyed) Call(mb, "OnPostRender");
            }
            TickCoroutines(true);
            // A Destroy with zero delay called during Update takes effect only here, after the
            // cameras' OnPreRender and OnPostRender calls. A behaviour destroyed that way
            // therefore still gets those messages in the same frame, whereas Unity completes such
            // destructions before rendering.
            ProcessDestroys();
            if (pendingScene != null)
            {
                string s = pendingScene; pendingScene = null;
                LoadSceneNow(s, pendingMode);
            }
            Purge();
            Input.EndFrame();
        }

        internal static void ResetAll()
        {
            foreach (var go in gameObjects.ToArray())
                if (!go._destroyed && go._transform._parent == null) DestroyNow(go);
            gameObjects.Clear(); behaviours.Clear(); plainObjects.Clear(); colliders.Clear(); bodies.Clear(); cameras.Clear();
            running.Clear(); pendingDestroy.Clear(); directors.Clear(); deferred.Clear(); deferDepth = 0;
            pendingScene = null;
            Physics.ResetContacts();
        }
    }
}
