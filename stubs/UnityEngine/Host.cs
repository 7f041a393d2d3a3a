// Stands in for the Unity engine: the scene, the frame loop and the host-facing UnityHost.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;

namespace UnityEngine
{
    public static class UnityHost
    {
        const double Eps = 1e-4;
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<Invocation> invokes = new List<Invocation>();
        internal static readonly List<(Object obj, double at)> destroys = new List<(Object, double)>();
        static readonly Dictionary<int, Action> levels = new Dictionary<int, Action>();
        static readonly Dictionary<(Type, string), List<MethodInfo>> methodCache = new Dictionary<(Type, string), List<MethodInfo>>();
        internal static double now;
        internal static bool inFrame;
        static int pendingLevel = -1;

        internal sealed class Invocation { internal MonoBehaviour owner; internal string method; internal double due; internal float repeat; }

        public static void RegisterLevel(int level, Action build) { levels[level] = build; }

        public static void Run(float seconds, float step = 0.02f)
        {
            for (double done = 0; done < seconds - Eps;)
            {
                float dt = (float)Math.Min(step, seconds - done);
                Frame(dt);
                done += dt;
            }
        }

        public static void Frame(float deltaTime)
        {
            inFrame = true;
            try
            {
                Time.deltaTime = deltaTime;
                now += deltaTime;
                int frame = ++Time.frameCount;
                var scripts = new List<MonoBehaviour>();
                foreach (GameObject go in objects)
                    foreach (Component c in go.components) if (c is MonoBehaviour mb) scripts.Add(mb);
                foreach (MonoBehaviour mb in scripts)
                    if (Live(mb) && mb.awoken && !mb.started && mb.bornFrame < frame) { mb.started = true; Call(mb, "Start"); }
                // Only Start, Update, Invoke, coroutines and pending destroys run each frame;
                // FixedUpdate and LateUpdate are never called, unlike in Unity.
                foreach (MonoBehaviour mb in scripts)
                    if (Live(mb) && mb.started) Call(mb, "Update");
                foreach (Invocation inv in invokes.ToArray())
                {
                    if (!invokes.Contains(inv) || inv.due > now + Eps) continue;
                    if (inv.repeat > 0 && !inv.owner.destroyed) inv.due += inv.repeat; else invokes.Remove(inv);
                    if (!inv.owner.destroyed && !Call(inv.owner, inv.method))
                        Debug.LogError("Trying to Invoke method: " + inv.owner.GetType().Name + "." + inv.method + " couldn't be called.");
                }
                foreach (Coroutine co in coroutines.ToArray())
                    if (!co.done && co.stepFrame < frame && !(co.wait is WaitForEndOfFrame) && Ready(co)) Step(co);
                foreach (Coroutine co in coroutines.ToArray())
                    if (!co.done && co.wait is WaitForEndOfFrame && Ready(co)) Step(co);
                coroutines.RemoveAll(c => c.done);
                for (List<(Object obj, double at)> due; (due = destroys.FindAll(d => d.at <= now + Eps)).Count > 0;)
                {
                    destroys.RemoveAll(d => d.at <= now + Eps);
                    foreach (var d in due) Kill(d.obj);
                }
            }
            finally { inFrame = false; }
            if (pendingLevel >= 0) { int level = pendingLevel; pendingLevel = -1; Load(level); }
        }

        /// <summary>Types on the touch keyboard opened last, replacing its text.</summary>
        public static void Type(string text) { TouchScreenKeyboard.open?.text = text; }

        public static void Reset()
        {
            foreach (GameObject go in objects)
            {
                go.destroyed = true;
                foreach (Component c in go.components) c.destroyed = true;
            }
            objects.Clear(); invokes.Clear(); coroutines.Clear(); destroys.Clear();
            pendingLevel = -1;
            TouchScreenKeyboard.open = null;
            now = 0; Time.frameCount = 0; Time.deltaTime = 0;
            Application.loadedLevel = 0;
            Network.ResetState();
            PlayerPrefs.ClearMemory();
        }

        internal static void LoadLevel(int level)
        {
            if (inFrame) pendingLevel = level; else Load(level);
        }

        static void Load(int level)
        {
            foreach (GameObject go in objects.ToArray())
                if (!go.destroyed && go.transform.parentT == null) Kill(go);
            Application.loadedLevel = level;
            if (levels.TryGetValue(level, out Action build)) build();
            else Debug.LogError("Level '" + level + "' couldn't be loaded because it has not been added to the build settings.");
        }

        static bool Live(MonoBehaviour mb) { return !mb.destroyed && mb.enabled && mb.gameObject.activeInHierarchy; }

        // ---- lifecycle ----
        internal static void Wake(MonoBehaviour mb)
        {
            if (mb.awoken || mb.destroyed) return;
            mb.awoken = true;
            Call(mb, "Awake");
            if (Live(mb)) Call(mb, "OnEnable");
        }

        internal static List<GameObject> ActiveTree(GameObject root)
        {
            var list = new List<GameObject>();
            if (root.activeInHierarchy) AddTree(root, list, true);
            return list;
        }
        static void AddTree(GameObject go, List<GameObject> list, bool activeOnly)
        {
            if (activeOnly && !go.activeSelf) return;
            list.Add(go);
            foreach (Transform child in go.transform.children) AddTree(child.gameObject, list, activeOnly);
        }

        internal static void Activate(List<GameObject> list)
        {
            foreach (GameObject go in list)
                foreach (Component c in go.components.ToArray())
                    if (c is MonoBehaviour mb && !mb.destroyed && go.activeInHierarchy)
                    {
                        if (!mb.awoken) Wake(mb);
                        else if (mb.enabled) Call(mb, "OnEnable");
                    }
        }

        internal static void Deactivate(List<GameObject> list)
        {
            foreach (GameObject go in list)
                foreach (Component c in go.components.ToArray())
                    if (c is MonoBehaviour mb && mb.awoken && !mb.destroyed)
                    {
                        if (mb.enabled) Call(mb, "OnDisable");
                        mb.StopAllCoroutines();
                    }
        }

        internal static void Kill(Object obj)
        {
            if (!obj) return;
            if (obj is GameObject root)
            {
                var tree = new List<GameObject>();
                AddTree(root, tree, false);
                Deactivate(tree.FindAll(g => g.activeInHierarchy));
                foreach (GameObject go in tree)
                    foreach (Component c in go.components.ToArray())
                        if (c is MonoBehaviour mb && mb.awoken) Call(mb, "OnDestroy");
                root.transform.parentT?.children.Remove(root.transform);
                foreach (GameObject go in tree)
                {
                    go.destroyed = true;
                    foreach (Component c in go.components) c.destroyed = true;
                }
                objects.RemoveAll(g => g.destroyed);
            }
            else if (obj is Transform) Debug.LogError("Destroying the transform component is not allowed.");
            else if (obj is Component comp)
            {
                if (comp is MonoBehaviour mb && mb.awoken)
                {
                    if (Live(mb)) Call(mb, "OnDisable");
                    Call(mb, "OnDestroy");
                }
                comp.gameObject.components.Remove(comp);
                comp.destroyed = true;
            }
            else obj.destroyed = true;
        }

        // ---- messages by name ----
        static List<MethodInfo> Methods(Type type, string name)
        {
            if (methodCache.TryGetValue((type, name), out List<MethodInfo> list)) return list;
            list = new List<MethodInfo>();
            var overridden = new HashSet<MethodInfo>();
            for (Type t = type; t != null; t = t.BaseType)
                foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (m.Name == name && !m.IsGenericMethodDefinition && overridden.Add(m.GetBaseDefinition())) list.Add(m);
            return methodCache[(type, name)] = list;
        }

        internal static bool Fits(Type p, object arg) { return arg == null ? !p.IsValueType || Nullable.GetUnderlyingType(p) != null : p.IsInstanceOfType(arg); }

        internal static MethodInfo FindMethod(Type type, string name)
        {
            return Methods(type, name).Find(m => m.GetParameters().Length == 0);
        }

        // The methods of that name whose parameters fit args, most derived first.
        internal static IEnumerable<MethodInfo> Fitting(Type type, string name, object[] args)
        {
            foreach (MethodInfo m in Methods(type, name))
            {
                ParameterInfo[] ps = m.GetParameters();
                if (ps.Length != args.Length) continue;
                bool ok = true;
                for (int i = 0; i < ps.Length && ok; i++) ok = Fits(ps[i].ParameterType, args[i]);
                if (ok) yield return m;
            }
        }

        // An RPC for another peer goes no further than this line.
        internal static void PrintSent(string name, object receivers, object[] args)
        {
            Debug.Log("RPC sent: " + name + " to " + receivers + " (" + string.Join(", ", Array.ConvertAll(args, a => a == null ? "null" : Convert.ToString(a, CultureInfo.InvariantCulture))) + ")");
        }

        internal static object Invoke(MethodInfo m, object target, object[] args)
        {
            try { return m.Invoke(target, BindingFlags.DoNotWrapExceptions, null, args, null); }
            catch (Exception e) { Debug.LogException(e); return null; }
        }

        // Calls a message method; an IEnumerator result runs as a coroutine, as Unity does.
        internal static void Run(MethodInfo m, MonoBehaviour mb, object[] args)
        {
            if (Invoke(m, mb, args) is IEnumerator e && !mb.destroyed) StartCoroutine(mb, e, null);
        }

        internal static bool Call(MonoBehaviour mb, string name)
        {
            MethodInfo m = FindMethod(mb.GetType(), name);
            if (m != null) Run(m, mb, null);
            return m != null;
        }

        // Sends a message without argument to the scripts of every active object, as Unity does.
        internal static void Broadcast(string name)
        {
            foreach (GameObject go in objects.ToArray())
                if (!go.destroyed && go.activeInHierarchy)
                    foreach (Component c in go.components.ToArray())
                        if (c is MonoBehaviour mb && !mb.destroyed) Call(mb, name);
        }

        // ---- coroutines ----
        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string name)
        {
            if (routine == null) return null;
            if (!owner.gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
                return null;
            }
            var co = new Coroutine { owner = owner, name = name };
            co.stack.Push(routine);
            coroutines.Add(co);
            Step(co);
            return co;
        }

        static bool Ready(Coroutine co)
        {
            if (co.owner.destroyed || !co.owner.gameObject.activeInHierarchy) { co.done = true; return false; }
            switch (co.wait)
            {
                case WaitForSeconds _: return co.resumeAt <= now + Eps;
                case Coroutine other: return other.done;
                // Any other yielded value, such as an AsyncOperation, resumes on the next frame
                // here, while Unity waits until the operation is done.
                default: return true;
            }
        }

        static void Step(Coroutine co)
        {
            co.stepFrame = Time.frameCount;
            co.wait = null;
            while (!co.done)
            {
                IEnumerator top = co.stack.Peek();
                bool moved;
                try { moved = top.MoveNext(); }
                catch (Exception e) { Debug.LogException(e); co.done = true; return; }
                if (co.done) return;
                if (!moved)
                {
                    co.stack.Pop();
                    if (co.stack.Count == 0) co.done = true;
                    continue;
                }
                object current = top.Current;
                if (current is IEnumerator nested) { co.stack.Push(nested); continue; }
                co.wait = current;
                if (current is WaitForSeconds w) co.resumeAt = now + w.seconds;
                return;
            }
        }
    }
}
