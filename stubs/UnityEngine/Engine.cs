// Stand-in for the Unity engine's player loop: scenes, the life cycle, frames, coroutines, Invoke, triggers and
// renderer visibility. The host (Host/) builds the scenes in code and drives the frames through this class.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.Events;

namespace UnityEngine
{
    /// <summary>
    /// Runs a simulated player loop. LoadScene destroys every root that is not kept and calls the
    /// registered scene builder. Each Frame advances Time, then runs Start, Update and LateUpdate.
    /// It then steps coroutines and due Invoke calls, and sends trigger and visibility messages.
    /// Last, it carries out queued destroys and any queued scene load. Reset clears all of this
    /// static state between runs. Clone serves Instantiate by copying a hierarchy and pointing its
    /// references at the copy.
    /// </summary>
    public static class Engine
    {
        internal class Invocation { public MonoBehaviour owner; public string method; public float at; }

        public static readonly Dictionary<string, Action> Scenes = new Dictionary<string, Action>();
        public static readonly HashSet<KeyCode> KeysDown = new HashSet<KeyCode>();
        public static readonly List<Vector2> Touches = new List<Vector2>();
        public static readonly List<string> Logs = new List<string>();
        public static bool QuitRequested;
        public static string CurrentScene;

        internal static readonly List<GameObject> roots = new List<GameObject>(), assets = new List<GameObject>();
        internal static readonly List<Object> toDestroy = new List<Object>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<Invocation> invokes = new List<Invocation>();
        internal static string pendingScene;
        static readonly Dictionary<Renderer, bool> seen = new Dictionary<Renderer, bool>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        static bool loading, sceneLoaded;

        /// <summary>True when components added now wake at once: a scene is up and none is being built.</summary>
        internal static bool Awake { get { return sceneLoaded && !loading; } }

        public static IEnumerable<GameObject> Roots { get { return roots.ToList(); } }

        public static GameObject MakePrefab(GameObject go)
        {
            roots.Remove(go);
            assets.Add(go);
            go.isAsset = true;
            return go;
        }

        public static GameObject FindPath(string path)
        {
            string[] parts = path.TrimStart('/').Split(new[] { '/' }, 2);
            foreach (GameObject root in roots.Where(r => r.name == parts[0]))
            {
                Transform found = parts.Length == 1 ? root.transform : root.transform.Find(parts[1]);
                if (found) return found.gameObject;
            }
            return null;
        }

        public static void Reset()
        {
            foreach (GameObject go in roots.Concat(assets).ToList()) Kill(go);
            roots.Clear(); assets.Clear(); toDestroy.Clear(); coroutines.Clear(); invokes.Clear(); seen.Clear();
            KeysDown.Clear(); Touches.Clear(); Logs.Clear(); Scenes.Clear();
            Resources.registered.Clear();
            pendingScene = CurrentScene = null;
            QuitRequested = loading = sceneLoaded = false;
            Time.time = Time.deltaTime = 0; Time.timeScale = 1; Time.frameCount = 0;
            AudioListener.volume = 1;
            Application.platform = RuntimePlatform.LinuxPlayer;
            Input.gyro.enabled = false;
            QualitySettings.level = 5;
            PlayerPrefs.prefs = null;
        }

        /// <summary>Loads a scene at once: every object not kept goes, the builder makes the new ones, then they wake.</summary>
        public static void LoadScene(string name)
        {
            pendingScene = null;
            foreach (GameObject go in roots.Where(r => !r.keep).ToList()) DestroyNow(go);
            CurrentScene = name;
            loading = true;
            try { Scenes[name](); }
            finally { loading = false; }
            sceneLoaded = true;
            foreach (GameObject go in roots.ToList()) Sync(go);
        }

        public static void Frame(float step = 1f / 30f)
        {
            Time.frameCount++;
            Time.deltaTime = step * Time.timeScale;
            Time.time += Time.deltaTime;
            foreach (Behaviour b in Live())
            {
                if (b.started || !b.enabledCalled) continue;
                b.started = true;
                Call(b, "Start");
            }
            foreach (Behaviour b in Live().Where(b => b.started)) { if (b.enabledCalled) Call(b, "Update"); }
            foreach (Behaviour b in Live().Where(b => b.started)) { if (b.enabledCalled) Call(b, "LateUpdate"); }
            // Coroutines resume here, after LateUpdate; Unity resumes yield null and
            // WaitForSeconds after Update but before LateUpdate.
            foreach (Coroutine co in coroutines.ToList())
            {
                bool due = co.waitFor != null ? co.waitFor.done : co.waitUntil > 0 ? Time.time >= co.waitUntil : co.frame < Time.frameCount;
                if (due && coroutines.Contains(co)) Step(co);
            }
            foreach (Invocation inv in invokes.Where(i => Time.time >= i.at).ToList())
            {
                invokes.Remove(inv);
                if (inv.owner) Call(inv.owner, inv.method);
            }
            Triggers();
            // Unity raises these messages when a camera starts or stops rendering the renderer.
            // Here any enabled renderer on an active object counts as visible, whatever the
            // cameras see.
            foreach (Renderer r in SceneObjects().SelectMany(g => g.comps).OfType<Renderer>().ToList())
            {
                bool visible = r.enabled && r.gameObject.activeInHierarchy, was;
                seen.TryGetValue(r, out was);
                seen[r] = visible;
                if (visible != was) Send(r.gameObject, visible ? "OnBecameVisible" : "OnBecameInvisible");
            }
            foreach (Object o in toDestroy.ToList()) DestroyNow(o);
            toDestroy.Clear();
            KeysDown.Clear();
            if (pendingScene != null) LoadScene(pendingScene);
        }

        /// <summary>
        /// Unlike Unity physics, this only sends OnTriggerStay, never OnTriggerEnter or
        /// OnTriggerExit. It sends it only to the object that holds the Rigidbody, not to the
        /// trigger's object. Overlap is tested once per Frame by axis-aligned bounds, not on a
        /// fixed physics step.
        /// </summary>
        static void Triggers()
        {
            List<Collider> colliders = SceneObjects().Where(g => g.activeInHierarchy).SelectMany(g => g.comps).OfType<Collider>().Where(c => c.enabled).ToList();
            foreach (Collider body in colliders.Where(c => c.GetComponent<Rigidbody>() != null))
            {
                foreach (Collider trigger in colliders.Where(c => c.isTrigger && c != body))
                {
                    if (trigger.enabled && body.gameObject.activeInHierarchy && trigger.bounds.Intersects(body.bounds))
                    {
                        Send(body.gameObject, "OnTriggerStay", trigger);
                    }
                }
            }
        }

        /// <summary>Every scene object (not prefabs), kept ones too, parents before children.</summary>
        internal static IEnumerable<GameObject> SceneObjects()
        {
            List<GameObject> all = new List<GameObject>();
            foreach (GameObject root in roots.ToList()) Walk(root, all);
            return all;
        }

        static void Walk(GameObject go, List<GameObject> all)
        {
            all.Add(go);
            foreach (Transform child in go.transform.children) Walk(child.gameObject, all);
        }

        static List<Behaviour> Live()
        {
            return SceneObjects().Where(g => g.live).SelectMany(g => g.comps).OfType<MonoBehaviour>().Where(b => b.enabledCalled).Cast<Behaviour>().ToList();
        }

        /// <summary>Brings an object and its children in line with being active in the hierarchy: Awake and
        /// OnEnable when they come alive, OnDisable and stopped coroutines when they go.</summary>
        internal static void Sync(GameObject go)
        {
            if (go.destroyed) return;
            bool now = Awake && go.activeInHierarchy && !go.transform.root.gameObject.isAsset;
            if (now != go.live)
            {
                go.live = now;
                foreach (Component c in go.comps.ToList())
                {
                    if (now) Wake(c);
                    else if (c is Behaviour b && b.enabledCalled) SetEnabled(b, false);
                    if (go.destroyed) return;
                }
                if (!now) coroutines.RemoveAll(co => co.owner.gameObject == go);
            }
            foreach (Transform child in go.transform.children.ToList()) Sync(child.gameObject);
        }

        internal static void Wake(Component c)
        {
            if (!(c is Behaviour b) || c.destroyed) return;
            if (!b.awoken)
            {
                b.awoken = true;
                Call(b, "Awake");
            }
            if (b.enabled && !b.enabledCalled && b.gameObject.live && b.gameObject.activeInHierarchy) SetEnabled(b, true);
        }

        internal static void SetEnabled(Behaviour b, bool on)
        {
            b.enabledCalled = on;
            Call(b, on ? "OnEnable" : "OnDisable");
        }

        internal static void DestroyNow(Object o)
        {
            if (!o) return;
            if (o is GameObject go)
            {
                go.activeSelfFlag = false;
                Sync(go);
                if (go.transform.parent != null) go.transform.parent.children.Remove(go.transform);
                roots.Remove(go);
                Kill(go);
            }
            else if (o is Component c)
            {
                if (c is Behaviour b && b.enabledCalled) SetEnabled(b, false);
                c.gameObject.comps.Remove(c);
                c.destroyed = true;
            }
        }

        static void Kill(GameObject go)
        {
            go.destroyed = true;
            foreach (Component c in go.comps) c.destroyed = true;
            foreach (Transform child in go.transform.children) Kill(child.gameObject);
            coroutines.RemoveAll(co => co.owner.destroyed);
            invokes.RemoveAll(i => i.owner.destroyed);
        }

        internal static void Step(Coroutine co)
        {
            bool more;
            try { more = co.routine.MoveNext(); }
            catch (Exception e) { Report(e); more = false; }
            if (!more)
            {
                co.done = true;
                coroutines.Remove(co);
                return;
            }
            object current = co.routine.Current;
            co.waitFor = current as Coroutine;
            co.waitUntil = current is WaitForSeconds w ? Time.time + Math.Max(w.seconds, 1e-6f) : 0;
            co.frame = Time.frameCount;
        }

        /// <summary>Calls a message method by name on every behaviour of the object, as Unity's messages do.</summary>
        internal static void Send(GameObject go, string method, params object[] args)
        {
            foreach (Behaviour b in go.comps.OfType<MonoBehaviour>().ToList()) Call(b, method, args);
        }

        internal static void Call(Object target, string method, params object[] args)
        {
            MethodInfo m = Method(target.GetType(), method, args.Length);
            if (m == null) return;
            try { m.Invoke(target, m.GetParameters().Length == 0 ? null : args); }
            catch (TargetInvocationException e) { Report(e.InnerException); }
        }

        internal static void Report(Exception e)
        {
            string at = e.StackTrace?.Split('\n').FirstOrDefault()?.Trim();
            Debug.LogError(e.GetType().Name + ": " + e.Message + " " + at);
        }

        static MethodInfo Method(Type type, string name, int args)
        {
            MethodInfo m;
            if (methods.TryGetValue((type, name), out m)) return m;
            for (Type t = type; t != null && m == null; t = t.BaseType)
            {
                m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .Where(x => x.Name == name && x.GetParameters().Length <= args)
                    .OrderByDescending(x => x.GetParameters().Length).FirstOrDefault();
            }
            return methods[(type, name)] = m;
        }

        /// <summary>Instantiate: copies a GameObject with its children and components; references inside the
        /// copy point at the copy. Fields copied are those Unity serializes: public or [SerializeField].</summary>
        internal static Object Clone(Object original)
        {
            GameObject source = original as GameObject ?? ((Component)original).gameObject;
            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            bool wasLoading = loading;
            loading = true;
            GameObject copy = Copy(source, null, map);
            copy.name = source.name + "(Clone)";
            foreach (KeyValuePair<Object, Object> pair in map.ToList())
            {
                if (pair.Key is Component c && !(c is Transform)) CopyFields(c, (Component)pair.Value, map);
            }
            loading = wasLoading;
            Sync(copy);
            return map[original];
        }

        static GameObject Copy(GameObject source, Transform parent, Dictionary<Object, Object> map)
        {
            GameObject go = new GameObject(source.name, source.transform is RectTransform ? new[] { typeof(RectTransform) } : new Type[0]);
            go.tag = source.tag;
            go.activeSelfFlag = source.activeSelfFlag;
            map[source] = go;
            map[source.transform] = go.transform;
            if (parent != null) go.transform.SetParent(parent, false);
            go.transform.localPosition = source.transform.localPosition;
            go.transform.localRotation = source.transform.localRotation;
            go.transform.localScale = source.transform.localScale;
            foreach (Component c in source.comps.Where(c => !(c is Transform)))
            {
                Component n = (Component)Activator.CreateInstance(c.GetType(), true);
                n.gameObject = go;
                go.comps.Add(n);
                map[c] = n;
            }
            foreach (Transform child in source.transform.children) Copy(child.gameObject, go.transform, map);
            return go;
        }

        static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
        {
            if (from is Behaviour b) ((Behaviour)to).enabled = b.enabled;
            for (Type t = from.GetType(); t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
            {
                bool engine = t.Assembly == typeof(Engine).Assembly;
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (!engine && !f.IsPublic && f.GetCustomAttribute<SerializeField>() == null) continue;
                    f.SetValue(to, Remap(f.GetValue(from), map));
                }
            }
        }

        static object Remap(object value, Dictionary<Object, Object> map)
        {
            Object mapped;
            if (value is Object o) return map.TryGetValue(o, out mapped) ? mapped : o;
            // Unity's Instantiate keeps a UnityEvent's persistent listeners; this stub gives the
            // copy a fresh, empty event.
            if (value is UnityEvent) return Activator.CreateInstance(value.GetType());
            if (value is Array a && typeof(Object).IsAssignableFrom(a.GetType().GetElementType()))
            {
                Array copy = (Array)a.Clone();
                for (int i = 0; i < a.Length; i++) copy.SetValue(Remap(a.GetValue(i), map), i);
                return copy;
            }
            // Other reference values, such as a List, are handed over as the same instance, so the
            // copy and the original share it; Unity serializes and duplicates them.
            return value;
        }
    }
}
