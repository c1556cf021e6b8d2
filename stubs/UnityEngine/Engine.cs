// Stand-in for the Unity engine's player loop: the object registry, the lifecycle messages, Invoke and
// coroutines, Destroy, DontDestroyOnLoad, Instantiate's copy, and scene loading through builders that the
// host registers. The host (example/) calls Engine.Frame() to run one frame of 1/30 s.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        /// <summary>
        /// Every frame advances time by exactly this step in this stub, unlike Unity, where
        /// deltaTime is the measured frame time.
        /// </summary>
        public const float FrameTime = 1f / 30f;
        static readonly List<GameObject> objects = new List<GameObject>();
        static readonly Dictionary<string, Action> sceneBuilders = new Dictionary<string, Action>();
        static readonly List<Invocation> invokes = new List<Invocation>();
        static readonly List<Routine> routines = new List<Routine>();
        static readonly List<Object> destroyQueue = new List<Object>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        static (string name, AsyncOperation op)? pendingScene;

        class Invocation { public MonoBehaviour target; public string method; public float due, repeat; }
        class Routine { public Behaviour owner; public IEnumerator body; public object wait; public float until; }

        /// <summary>The host registers how each scene is built; SceneManager loads by this name.</summary>
        public static void RegisterScene(string name, Action builder) => sceneBuilders[name] = builder;

        static bool building;

        internal static void Register(GameObject go) => objects.Add(go);

        /// <summary>A prefab: a root that is an asset, never awake and never in a scene; Instantiate makes live copies.</summary>
        public static GameObject Prefab(string name)
        {
            var go = new GameObject(name) { asset = true };
            objects.Remove(go);
            return go;
        }

        /// <summary>Builds objects as a scene load does: no message is sent until all are built and their fields set.</summary>
        public static void Build(Action builder)
        {
            var before = new HashSet<GameObject>(objects);
            building = true;
            try { builder(); }
            finally { building = false; }
            foreach (var go in objects.Where(o => !before.Contains(o)).ToList())
                if (go.activeInHierarchy)
                    foreach (var b in go.components.OfType<Behaviour>().ToList()) Wake(b);
        }
        internal static IEnumerable<Component> AllObjects() =>
            objects.ToList().Where(o => !o.destroyed).SelectMany(o => o.components.ToList()).Where(c => !c.destroyed);
        public static IEnumerable<GameObject> RootObjects => objects.Where(o => !o.destroyed && !o.asset && o.transform.parent == null).ToList();

        internal static MethodInfo FindMethod(Type type, string name)
        {
            if (methods.TryGetValue((type, name), out var m)) return m;
            for (var t = type; t != null && m == null; t = t.BaseType)
                m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                     .FirstOrDefault(x => x.Name == name && x.GetParameters().Length == 0);
            return methods[(type, name)] = m;
        }
        /// <summary>
        /// Only parameterless methods are found, and any returned enumerator is discarded. So an
        /// IEnumerator Start never runs its body in this stub, unlike Unity, which starts it as a
        /// coroutine.
        /// </summary>
        static void Send(Component c, string message) => FindMethod(c.GetType(), message)?.Invoke(c, null) ;
        static void SendSafe(Component c, string message)
        {
            try { Send(c, message); }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException); }
        }

        // ---- lifecycle ----
        internal static Component AddComponent(GameObject go, Type type)
        {
            var c = (Component)Activator.CreateInstance(type, true);
            c.gameObject = go;
            go.components.Add(c);
            if (go.activeInHierarchy && c is Behaviour b) Wake(b);
            return c;
        }

        static void Wake(Behaviour b)
        {
            if (building) return;
            if (!b.awoken) { b.awoken = true; SendSafe(b, "Awake"); }
            if (b.enabledValue && !b.enableSent && !b.destroyed && b.gameObject.activeInHierarchy) { b.enableSent = true; SendSafe(b, "OnEnable"); }
        }
        static void Sleep(Behaviour b)
        {
            if (b.enableSent) { b.enableSent = false; SendSafe(b, "OnDisable"); }
        }

        static IEnumerable<GameObject> Subtree(GameObject go) =>
            new[] { go }.Concat(go.transform.children.ToList().SelectMany(t => Subtree(t.gameObject)));

        internal static void SetActive(GameObject go, bool value)
        {
            if (go.activeSelfValue == value) return;
            bool was = go.activeInHierarchy;
            go.activeSelfValue = value;
            HierarchyActivityChanged(go, was);
        }

        internal static void HierarchyActivityChanged(GameObject go, bool wasActive)
        {
            if (building || go.destroyed || wasActive == go.activeInHierarchy) return;
            foreach (var g in Subtree(go).ToList())
                foreach (var b in g.components.OfType<Behaviour>().ToList())
                {
                    if (wasActive) { Sleep(b); routines.RemoveAll(r => r.owner == b); }
                    else if (g.activeInHierarchy) Wake(b);
                }
        }

        internal static void SetEnabled(Behaviour b, bool value)
        {
            if (b.enabledValue == value) return;
            b.enabledValue = value;
            if (!b.gameObject.activeInHierarchy) return;
            if (value) Wake(b); else Sleep(b);
        }

        // ---- destroy and scenes ----
        internal static void Destroy(Object obj)
        {
            if (ReferenceEquals(obj, null)) return;
            destroyQueue.Add(obj);
        }

        static void DestroyNow(Object obj)
        {
            if (obj.destroyed) return;
            if (obj is GameObject go)
            {
                foreach (var g in Subtree(go).ToList())
                {
                    foreach (var b in g.components.OfType<Behaviour>().ToList()) Sleep(b);
                    foreach (var c in g.components.ToList()) DestroyComponent(c);
                    g.destroyed = true;
                }
                go.transform.parent?.children.Remove(go.transform);
                objects.RemoveAll(o => o.destroyed);
            }
            else
            {
                var c = (Component)obj;
                if (c is Behaviour b) Sleep(b);
                DestroyComponent(c);
                c.gameObject.components.Remove(c);
            }
        }

        static void DestroyComponent(Component c)
        {
            if (c is Behaviour b && b.awoken) SendSafe(b, "OnDestroy");
            c.destroyed = true;
            invokes.RemoveAll(i => i.target == c);
            routines.RemoveAll(r => r.owner == c);
        }

        internal static void DontDestroyOnLoad(Object target)
        {
            var go = target as GameObject ?? (target as Component)?.gameObject;
            if (go.transform.parent != null) { Debug.Log("DontDestroyOnLoad only works for root GameObjects"); return; }
            go.keptOnLoad = true;
        }

        internal static AsyncOperation LoadScene(string name)
        {
            // An unregistered name throws here. Unity instead logs an error that the scene is not
            // in the build and loads nothing.
            if (!sceneBuilders.ContainsKey(name)) throw new ArgumentException("Scene '" + name + "' is not registered");
            var op = new AsyncOperation();
            pendingScene = (name, op);
            return op;
        }

        static void RunSceneLoad()
        {
            if (pendingScene == null) return;
            var (name, op) = pendingScene.Value;
            // Every load takes the same frames in this stub: progress rises by 0.3 a frame until
            // it is capped at 0.9, and the scene is built on the next frame after that. In Unity
            // the timing follows the actual load.
            if (op.progress < 0.9f) { op.progress = Math.Min(0.9f, op.progress + 0.3f); return; }
            pendingScene = null;
            foreach (var go in RootObjects.Where(o => !o.keptOnLoad)) DestroyNow(go);
            Build(sceneBuilders[name]);
            op.progress = 1f;
            op.isDone = true;
        }

        // ---- Invoke ----
        internal static void AddInvoke(MonoBehaviour target, string method, float delay, float repeat) =>
            invokes.Add(new Invocation { target = target, method = method, due = Time.time + delay, repeat = repeat });
        internal static void CancelInvoke(MonoBehaviour target, string method) =>
            invokes.RemoveAll(i => i.target == target && i.method == method);

        static void RunInvokes()
        {
            foreach (var inv in invokes.Where(i => i.due <= Time.time + 1e-4f).OrderBy(i => i.due).ToList())
            {
                if (!invokes.Contains(inv)) continue;
                if (inv.repeat > 0) inv.due += inv.repeat; else invokes.Remove(inv);
                var m = FindMethod(inv.target.GetType(), inv.method);
                if (m == null) { Debug.LogError("Trying to Invoke method: " + inv.target.GetType().Name + "." + inv.method + " couldn't be called."); continue; }
                try { m.Invoke(inv.target, null); }
                catch (TargetInvocationException e) { Debug.LogException(e.InnerException); }
            }
        }

        // ---- coroutines ----
        internal static void StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            if (!owner.gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.gameObject.name + "' is inactive!");
                return;
            }
            var r = new Routine { owner = owner, body = routine };
            routines.Add(r);
            Step(r);
        }

        internal static void StopAllCoroutines(MonoBehaviour owner) => routines.RemoveAll(r => r.owner == owner);

        static bool Ready(Routine r, bool endOfFrame)
        {
            switch (r.wait)
            {
                case WaitForEndOfFrame _: return endOfFrame;
                case WaitForSeconds w: return !endOfFrame && Time.time + 1e-4f >= r.until;
                case AsyncOperation op: return !endOfFrame && op.isDone;
                // Any other yielded object, such as a nested IEnumerator, a Coroutine or a
                // CustomYieldInstruction, waits just one frame here. Unity waits for it to finish.
                default: return !endOfFrame;
            }
        }

        static void Step(Routine r)
        {
            bool more;
            try { more = r.body.MoveNext(); }
            catch (Exception e) { Debug.LogException(e); more = false; }
            if (!more) { routines.Remove(r); return; }
            r.wait = r.body.Current;
            if (r.wait is WaitForSeconds w) r.until = Time.time + w.seconds;
        }

        static void RunCoroutines(bool endOfFrame)
        {
            foreach (var r in routines.ToList())
                if (routines.Contains(r) && Ready(r, endOfFrame)) Step(r);
        }

        // ---- the frame ----
        /// <summary>Runs one frame: scene load, Start, Update, Invoke, coroutines, destroys.</summary>
        public static void Frame()
        {
            Time.Advance(FrameTime);
            RunSceneLoad();
            foreach (var b in Live().Where(b => !b.started).ToList())
                if (b.isActiveAndEnabled && !b.destroyed) { b.started = true; SendSafe(b, "Start"); }
            // FixedUpdate runs exactly once per frame, right before Update, in this stub. Unity
            // runs it on its own fixed timestep, zero or more times a frame.
            foreach (var b in Live().Where(b => b.started)) if (b.isActiveAndEnabled && !b.destroyed) SendSafe(b, "FixedUpdate");
            foreach (var b in Live().Where(b => b.started)) if (b.isActiveAndEnabled && !b.destroyed) SendSafe(b, "Update");
            RunInvokes();
            RunCoroutines(false);
            RunCoroutines(true);
            foreach (var d in destroyQueue.ToList()) { destroyQueue.Remove(d); DestroyNow(d); }
            Input.EndFrame();
        }

        static List<Behaviour> Live() => AllObjects().OfType<Behaviour>().Where(b => b.isActiveAndEnabled).ToList();

        // ---- Instantiate ----
        internal static Object Instantiate(Object original, Transform parent, bool placed, Vector3? position, Quaternion? rotation)
        {
            if (original is Component comp)
            {
                var copyGo = (GameObject)Instantiate(comp.gameObject, parent, placed, position, rotation);
                return copyGo.components[comp.gameObject.components.IndexOf(comp)];
            }
            var source = (GameObject)original;
            var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            var copy = CopyHierarchy(source, map);
            copy.name = source.name + "(Clone)";
            foreach (var pair in map.ToList())
            {
                if (pair.Key is Component from) CopyFields(from, pair.Value, map);
                else if (pair.Key != source) ((GameObject)pair.Value).activeSelfValue = ((GameObject)pair.Key).activeSelfValue;
            }
            if (parent != null) copy.transform.SetParent(parent, false);
            if (placed) { copy.transform.position = position.Value; copy.transform.rotation = rotation.Value; }
            SetActive(copy, source.activeSelfValue);
            return copy;
        }

        static GameObject CopyHierarchy(GameObject source, Dictionary<object, object> map)
        {
            var types = source.transform is RectTransform ? new[] { typeof(RectTransform) } : new Type[0];
            var copy = new GameObject(source.name, types) { tag = source.tag };
            copy.activeSelfValue = false;
            map[source] = copy;
            map[source.transform] = copy.transform;
            foreach (var c in source.components.Where(c => !(c is Transform)))
            {
                var cc = (Component)Activator.CreateInstance(c.GetType(), true);
                cc.gameObject = copy;
                if (c is Behaviour b) ((Behaviour)cc).enabledValue = b.enabledValue;
                copy.components.Add(cc);
                map[c] = cc;
            }
            foreach (var child in source.transform.children)
            {
                var cc = CopyHierarchy(child.gameObject, map);
                cc.transform.SetParent(copy.transform, false);
            }
            return copy;
        }

        static bool Serialized(FieldInfo f) =>
            !f.IsStatic && !f.IsInitOnly && (f.IsPublic || f.IsDefined(typeof(SerializeField), false)) && SerializableType(f.FieldType);

        static bool SerializableType(Type t) =>
            t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t)
            || (t.IsArray && t.GetArrayRank() == 1 && SerializableType(t.GetElementType()))
            || (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>) && SerializableType(t.GetGenericArguments()[0]))
            || (t.IsDefined(typeof(SerializableAttribute), false) && !typeof(Delegate).IsAssignableFrom(t));

        static IEnumerable<FieldInfo> Fields(Type type)
        {
            for (var t = type; t != null && t != typeof(Object) && t != typeof(object); t = t.BaseType)
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (Serialized(f)) yield return f;
        }

        static void CopyFields(object from, object to, Dictionary<object, object> map)
        {
            if (from is Transform ft)
            {
                var tt = (Transform)to;
                tt.localPosition = ft.localPosition; tt.localRotation = ft.localRotation; tt.localScale = ft.localScale;
                return;
            }
            foreach (var f in Fields(from.GetType())) f.SetValue(to, CopyValue(f.GetValue(from), map));
        }

        static object CopyValue(object value, Dictionary<object, object> map)
        {
            switch (value)
            {
                // A null field of a serializable class stays null in the clone here. Unity's
                // serializer gives such a field a new default instance.
                case null: return null;
                case Object o: return map.TryGetValue(o, out var mapped) ? mapped : o;
                case string _: return value;
                case Array a:
                    var arr = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
                    for (int i = 0; i < a.Length; i++) arr.SetValue(CopyValue(a.GetValue(i), map), i);
                    return arr;
                case IList l when value.GetType().IsGenericType:
                    var list = (IList)Activator.CreateInstance(value.GetType());
                    foreach (var item in l) list.Add(CopyValue(item, map));
                    return list;
            }
            var type = value.GetType();
            if (type.IsPrimitive || type.IsEnum || !type.IsDefined(typeof(SerializableAttribute), false)) return value;
            var copy = Activator.CreateInstance(type, true);
            foreach (var f in Fields(type)) f.SetValue(copy, CopyValue(f.GetValue(value), map));
            return copy;
        }
    }
}
