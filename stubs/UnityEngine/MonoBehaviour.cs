// Stand-in for the Unity engine's MonoBehaviour and player loop (EngineHost holds the hooks the host drives it with).
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, live, started;
        internal List<Invocation> invokes;

        internal override void OnAdded() { EngineHost.behaviours.Add(this); }
        internal override void OnRemoved() { EngineHost.behaviours.Remove(this); invokes = null; }

        public void Invoke(string methodName, float time) { InvokeRepeating(methodName, time, -1f); }
        /// <summary>
        /// Unity's Invoke passes a repeat rate of 0, meaning run once, and its InvokeRepeating
        /// throws for rates between 0 and 0.00001. Here Invoke marks a one-shot with -1, and any
        /// negative rate runs once. A rate of 0 or any tiny rate repeats every 0.0001 seconds, up
        /// to 1000 calls per frame, and nothing throws.
        /// </summary>
        public void InvokeRepeating(string methodName, float time, float repeatRate)
        {
            if (destroyed) return;
            (invokes ??= new List<Invocation>()).Add(new Invocation { name = methodName, at = Time.timeD + time, rate = repeatRate });
        }
        public void CancelInvoke() { invokes?.Clear(); }
        public void CancelInvoke(string methodName) { invokes?.RemoveAll(i => i.name == methodName); }
        public bool IsInvoking() { return invokes != null && invokes.Count > 0; }
        public bool IsInvoking(string methodName) { return invokes != null && invokes.Exists(i => i.name == methodName); }
    }

    internal class Invocation { public string name; public double at; public float rate; }

    public static class EngineHost
    {
        public const float FrameTime = 1f / 30f;
        internal static readonly List<GameObject> all = new List<GameObject>();
        internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        static readonly List<KeyValuePair<Object, double>> pendingDestroy = new List<KeyValuePair<Object, double>>();
        static readonly Dictionary<string, MethodInfo[]> methods = new Dictionary<string, MethodInfo[]>();
        internal static bool loading, inFrame;
        static string pendingLevel;
        static double carry;

        public static event Action<string> Logged;
        public static readonly List<string> Played = new List<string>();
        public static string ResourcesPath { get; set; }
        public static string PrefsPath { get { return PlayerPrefs.path; } set { PlayerPrefs.Load(value); } }
        public static List<GameObject> Objects { get { return all.FindAll(g => !g.destroyed && !g.transform.root.gameObject.asset); } }

        public static void RegisterScene(string name, Action build) { scenes[name] = build; }
        public static void SetLayerName(int index, string name) { LayerMask.names[index] = name; }
        public static GameObject Prefab(string name) { return new GameObject(name, true) { asset = true }; }

        internal static void Log(string line)
        {
            Console.WriteLine(line);
            Logged?.Invoke(line);
        }

        public static void Reset()
        {
            for (int pass = 0; pass < 3 && all.Count > 0; pass++)
                foreach (var go in all.ToArray()) if (go.transform.parent == null) DestroyNow(go);
            all.Clear(); behaviours.Clear(); pendingDestroy.Clear(); Rigidbody.bodies.Clear(); Collider.colliders.Clear();
            pendingLevel = null; carry = 0; inFrame = loading = false;
            Time.Reset(); Input.Reset(); GUI.Reset(); Played.Clear();
            Application.loadedLevelName = "";
        }

        public static void Step(float seconds)
        {
            if (inFrame) return;
            carry += seconds;
            while (carry >= FrameTime - 1e-6) { carry -= FrameTime; Frame(); }
        }

        static void Frame()
        {
            inFrame = true;
            Time.BeginFrame(FrameTime);
            Input.NextFrame();
            RunStarts();
            while (Time.fixedTimeD + Time.fixedDeltaTime <= Time.timeD + 1e-6)
            {
                Time.BeginFixed();
                ForEachLive("FixedUpdate");
                Physics.Simulate(Time.fixedDeltaTime);
                Time.EndFixed();
                RunStarts();
            }
            ForEachLive("Update");
            RunInvokes();
            RunStarts();
            ForEachLive("LateUpdate");
            GUI.BeginPass();
            Camera.current = Camera.main;
            // OnGUI runs once per frame here. Unity calls it at least twice per frame, for a
            // layout and a repaint event, plus once more per input event.
            ForEachLive("OnGUI");
            Camera.current = null;
            GUI.EndPass();
            FlushDestroys();
            inFrame = false;
            if (pendingLevel != null) { var l = pendingLevel; pendingLevel = null; DoLoad(l); }
        }

        static void RunStarts()
        {
            for (bool any = true; any;)
            {
                any = false;
                foreach (var mb in behaviours.ToArray())
                    if (mb.live && !mb.started && !mb.destroyed) { mb.started = any = true; Call(mb, "Start"); }
            }
        }

        static void ForEachLive(string method)
        {
            foreach (var mb in behaviours.ToArray())
                if (mb.live && mb.started && !mb.destroyed) Call(mb, method);
        }

        static void RunInvokes()
        {
            foreach (var mb in behaviours.ToArray())
            {
                if (mb.invokes == null || mb.invokes.Count == 0) continue;
                foreach (var inv in mb.invokes.ToArray())
                {
                    for (int n = 0; n < 1000 && inv.at <= Time.timeD && !mb.destroyed && mb.invokes != null && mb.invokes.Contains(inv); n++)
                    {
                        if (inv.rate < 0) mb.invokes.Remove(inv);
                        else inv.at += Math.Max(inv.rate, 1e-4);
                        var m = Find(mb.GetType(), inv.name, false, null);
                        if (m == null) Debug.LogError("Trying to Invoke method: " + mb.GetType().Name + "." + inv.name + " couldn't be called.");
                        else Run(m, mb, null);
                    }
                }
            }
        }

        // ---- lifecycle ----
        internal static void Wake(MonoBehaviour mb)
        {
            if (loading || mb.destroyed) return;
            if (!mb.awoken) { mb.awoken = true; Call(mb, "Awake"); }
            if (mb._enabled && !mb.live && !mb.destroyed && mb.gameObject.activeInHierarchy) { mb.live = true; Call(mb, "OnEnable"); }
        }

        internal static void Activate(GameObject go)
        {
            if (loading || !go.activeInHierarchy) return;
            foreach (var c in go.components.ToArray())
            {
                if (!go.activeInHierarchy) return;
                if (c is MonoBehaviour mb && mb.gameObject == go) Wake(mb);
                else if (c is AudioSource a && a.playOnAwake && a.enabled && a.clip != null && !a.isPlaying) a.Play();
            }
            foreach (Transform ch in go.transform) Activate(ch.gameObject);
        }

        internal static void Deactivate(GameObject go)
        {
            foreach (var c in go.components.ToArray())
                if (c is MonoBehaviour mb && mb.live) { mb.live = false; Call(mb, "OnDisable"); }
            foreach (Transform ch in go.transform) Deactivate(ch.gameObject);
        }

        internal static void EnabledChanged(MonoBehaviour mb)
        {
            if (!mb.awoken || mb.destroyed || !mb.gameObject.activeInHierarchy) return;
            if (mb._enabled && !mb.live) { mb.live = true; Call(mb, "OnEnable"); }
            else if (!mb._enabled && mb.live) { mb.live = false; Call(mb, "OnDisable"); }
        }

        // ---- destruction and loading ----
        internal static void ScheduleDestroy(Object obj, float t)
        {
            if (ReferenceEquals(obj, null) || obj.destroyed) return;
            if (t > 0) pendingDestroy.Add(new KeyValuePair<Object, double>(obj, Time.timeD + t));
            else if (inFrame) pendingDestroy.Add(new KeyValuePair<Object, double>(obj, -1));
            else DestroyNow(obj);
        }

        static void FlushDestroys()
        {
            for (int pass = 0; pass < 10; pass++)
            {
                var due = pendingDestroy.FindAll(p => p.Value < 0 || p.Value <= Time.timeD);
                if (due.Count == 0) return;
                pendingDestroy.RemoveAll(p => p.Value < 0 || p.Value <= Time.timeD);
                foreach (var p in due) DestroyNow(p.Key);
            }
        }

        internal static void DestroyNow(Object o)
        {
            if (ReferenceEquals(o, null) || o.destroyed) return;
            if (o is GameObject go)
            {
                Deactivate(go);
                CallDestroy(go);
                go.transform.SetParentRaw(null);
                MarkDead(go);
            }
            else if (o is Transform) Debug.LogError("Destroying the transform component is not allowed.");
            else if (o is Component c)
            {
                if (c is MonoBehaviour mb)
                {
                    if (mb.live) { mb.live = false; Call(mb, "OnDisable"); }
                    if (mb.awoken) Call(mb, "OnDestroy");
                }
                c.gameObject.components.Remove(c);
                c.destroyed = true;
                c.OnRemoved();
            }
            else o.destroyed = true;
        }

        static void CallDestroy(GameObject go)
        {
            foreach (var c in go.components.ToArray()) if (c is MonoBehaviour mb && mb.awoken) Call(mb, "OnDestroy");
            foreach (Transform ch in go.transform) CallDestroy(ch.gameObject);
        }

        static void MarkDead(GameObject go)
        {
            go.destroyed = true;
            all.Remove(go);
            foreach (var c in go.components) { c.destroyed = true; c.OnRemoved(); }
            foreach (var ch in go.transform.children) MarkDead(ch.gameObject);
        }

        internal static void LoadLevel(string name)
        {
            if (inFrame) pendingLevel = name; else DoLoad(name);
        }

        static void DoLoad(string name)
        {
            Action build;
            if (!scenes.TryGetValue(name, out build))
            {
                Debug.LogError("Level '" + name + "' (-1) couldn't be loaded because it has not been added to the build settings.");
                return;
            }
            foreach (var go in all.ToArray())
                if (!go.destroyed && go.transform.parent == null && !go.keepOnLoad && !go.asset) DestroyNow(go);
            pendingDestroy.RemoveAll(p => p.Key.destroyed);
            Application.loadedLevelName = name;
            loading = true;
            try { build(); }
            catch (Exception e) { Debug.LogError("Scene " + name + ": " + e); }
            finally { loading = false; }
            foreach (var go in all.ToArray()) if (!go.destroyed && go.transform.parent == null) Activate(go);
        }

        // ---- messages and reflection ----
        internal static void Send(GameObject go, string name, object value, SendMessageOptions options)
        {
            if (ReferenceEquals(go, null) || go.destroyed) return;
            bool found = false;
            foreach (var c in go.components.ToArray())
            {
                if (!(c is MonoBehaviour mb) || mb.destroyed) continue;
                var m = Find(mb.GetType(), name, true, value);
                if (m == null) continue;
                found = true;
                var ps = m.GetParameters();
                object arg = value;
                if (ps.Length == 1 && arg == null && ps[0].ParameterType.IsValueType) arg = Activator.CreateInstance(ps[0].ParameterType);
                Run(m, mb, ps.Length == 0 ? null : new[] { arg });
            }
            if (!found && options == SendMessageOptions.RequireReceiver)
                Debug.LogError("SendMessage " + name + " has no receiver!");
        }

        static MethodInfo[] Candidates(Type type, string name)
        {
            string key = type.AssemblyQualifiedName + ":" + name;
            if (methods.TryGetValue(key, out var found)) return found;
            var list = new List<MethodInfo>();
            for (var t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                foreach (var m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (m.Name == name && m.GetParameters().Length <= 1 && !m.IsGenericMethodDefinition) list.Add(m);
            return methods[key] = list.ToArray();
        }

        static MethodInfo Find(Type type, string name, bool allowArg, object value)
        {
            MethodInfo none = null, one = null;
            foreach (var m in Candidates(type, name))
            {
                var ps = m.GetParameters();
                if (ps.Length == 0) { if (none == null) none = m; }
                else if (allowArg && one == null && (value == null || ps[0].ParameterType.IsInstanceOfType(value))) one = m;
            }
            return value != null ? one ?? none : none ?? one;
        }

        static void Call(MonoBehaviour mb, string name)
        {
            var m = Find(mb.GetType(), name, false, null);
            if (m != null) Run(m, mb, null);
        }

        static void Run(MethodInfo m, object target, object[] args)
        {
            try { m.Invoke(target, args); }
            catch (TargetInvocationException e) { Debug.LogError((e.InnerException ?? e).ToString()); }
            catch (ArgumentException e) { Debug.LogError(m.DeclaringType.Name + "." + m.Name + ": " + e.Message); }
        }
    }
}
