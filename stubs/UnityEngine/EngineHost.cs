// Stand-in for the Unity engine's player loop (no such public class in the engine): the host steps frames, and this sends the engine's messages.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// The frame loop. Step(dt): time advances; WaitForFixedUpdate coroutines; Start for behaviours not yet
    /// started; Update; Invoke/InvokeRepeating; coroutines (null, WaitForSeconds, nested, Coroutine,
    /// AsyncOperation, WWW...); LateUpdate; WaitForEndOfFrame coroutines; pending Destroy; input of the frame
    /// cleared. Awake/OnEnable run at once when a behaviour is added to (or its GameObject becomes) active.
    /// An exception thrown by a script is logged with Debug.LogException and the loop goes on.
    /// </summary>
    public static class EngineHost
    {
        static readonly List<GameObject> s_GameObjects = new List<GameObject>();
        static readonly List<MonoBehaviour> s_Behaviours = new List<MonoBehaviour>();
        static readonly List<Coroutine> s_Coroutines = new List<Coroutine>();
        static readonly List<InvokeEntry> s_Invokes = new List<InvokeEntry>();
        static readonly List<PendingDestroy> s_Destroys = new List<PendingDestroy>();
        static readonly Dictionary<(Type, string, bool), MethodInfo> s_MethodCache = new Dictionary<(Type, string, bool), MethodInfo>();

        internal static long s_Tick;

        class InvokeEntry
        {
            public MonoBehaviour owner;
            public string method;
            public float due;
            public float rate; // < 0: once
            public bool cancelled;
        }

        struct PendingDestroy
        {
            public Object obj;
            public float due;
        }

        /// <summary>True after Quit() (or after a script called Application.Quit and the frame ended).</summary>
        public static bool hasQuit { get; private set; }

        public static bool isPaused { get; private set; }

        // ---- the host's calls ----

        /// <summary>Runs one frame of deltaTime seconds (unscaled; Time.timeScale scales Time.deltaTime/time).</summary>
        public static void Step(float deltaTime = 1f / 60f)
        {
            if (hasQuit) return;
            Time.Advance(deltaTime);

            // Unlike the engine, this loop sends no FixedUpdate or OnGUI messages and runs no
            // physics. Coroutines waiting on WaitForFixedUpdate resume once per step, but the
            // engine may run zero or several fixed steps in one frame.
            RunCoroutines(Coroutine.Wait.FixedUpdate);

            MonoBehaviour[] frame = s_Behaviours.ToArray();
            foreach (MonoBehaviour b in frame)
            {
                if (!b.m_Started && b.m_EnableSent && !b.m_Destroyed)
                {
                    b.m_Started = true;
                    SendMessageTo(b, "Start");
                }
            }
            foreach (MonoBehaviour b in frame)
                if (b.m_Started && b.m_EnableSent && !b.m_Destroyed) SendMessageTo(b, "Update");

            RunInvokes();
            RunCoroutines(Coroutine.Wait.NextFrame);

            foreach (MonoBehaviour b in frame)
                if (b.m_Started && b.m_EnableSent && !b.m_Destroyed) SendMessageTo(b, "LateUpdate");

            RunCoroutines(Coroutine.Wait.EndOfFrame);
            ProcessDestroys();
            s_Behaviours.RemoveAll(b => b.m_Destroyed);
            Input.EndFrame();

            if (Application.isQuitting) Quit();
        }

        /// <summary>Steps count frames of deltaTime each.</summary>
        public static void Run(int count, float deltaTime = 1f / 60f)
        {
            for (int i = 0; i < count && !hasQuit; i++) Step(deltaTime);
        }

        /// <summary>The application goes to the background (true) or comes back (false): OnApplicationPause(paused).</summary>
        public static void Pause(bool paused)
        {
            isPaused = paused;
            foreach (MonoBehaviour b in s_Behaviours.ToArray())
                if (b.m_Awoken && !b.m_Destroyed && b.m_GameObject.activeInHierarchy)
                    SendMessageTo(b, "OnApplicationPause", paused, true);
        }

        /// <summary>OnApplicationQuit to every behaviour, then every object is destroyed.</summary>
        public static void Quit()
        {
            if (hasQuit) return;
            foreach (MonoBehaviour b in s_Behaviours.ToArray())
                if (b.m_Awoken && !b.m_Destroyed && b.m_GameObject.activeInHierarchy)
                    SendMessageTo(b, "OnApplicationQuit");
            Application.isQuitting = true;
            DestroyAll(false);
            hasQuit = true;
        }

        /// <summary>A new level: every root object not kept by DontDestroyOnLoad is destroyed, then OnLevelWasLoaded(level).</summary>
        public static void LoadLevel(int level)
        {
            DestroyAll(true);
            Time.LevelLoaded();
            foreach (MonoBehaviour b in s_Behaviours.ToArray())
                if (b.m_Awoken && !b.m_Destroyed && b.m_GameObject.activeInHierarchy)
                    SendMessageTo(b, "OnLevelWasLoaded", level, true);
        }

        /// <summary>For tests: destroys every object, clears coroutines, invokes and input, and resets the clock.</summary>
        public static void Reset()
        {
            DestroyAll(false);
            s_GameObjects.Clear();
            s_Behaviours.Clear();
            s_Coroutines.Clear();
            s_Invokes.Clear();
            s_Destroys.Clear();
            Time.Reset();
            Input.ResetAll();
            hasQuit = false;
            isPaused = false;
            Application.isQuitting = false;
        }

        static void DestroyAll(bool keepDontDestroyOnLoad)
        {
            foreach (GameObject go in s_GameObjects.ToArray())
            {
                if (go.m_Destroyed || (object)go.m_Transform.m_Parent != null) continue;
                if (keepDontDestroyOnLoad && go.m_DontDestroyOnLoad) continue;
                DestroyNow(go);
            }
            s_Behaviours.RemoveAll(b => b.m_Destroyed);
        }

        // ---- the scene registry ----

        internal static List<GameObject> SceneObjects() { return s_GameObjects; }

        internal static void Register(GameObject go) { s_GameObjects.Add(go); }

        internal static void ComponentAdded(Component c)
        {
            MonoBehaviour b = c as MonoBehaviour;
            if ((object)b == null) return;
            s_Behaviours.Add(b);
            if (c.m_GameObject.activeInHierarchy) Activate(b);
        }

        // Registers the behaviours of a GameObject built aside (Instantiate) and wakes them when active.
        internal static void AddTree(GameObject root)
        {
            List<GameObject> all = new List<GameObject>();
            CollectTree(root, all, false);
            foreach (GameObject go in all)
            {
                s_GameObjects.Add(go);
                foreach (Component c in go.m_Components)
                    if (c is MonoBehaviour) s_Behaviours.Add((MonoBehaviour)c);
            }
            if (root.activeInHierarchy) HierarchyActiveChanged(root, true);
        }

        // Takes a GameObject tree out of the scene (a prefab registered as an asset): no messages, no lookups.
        internal static void RemoveFromScene(GameObject root)
        {
            List<GameObject> all = new List<GameObject>();
            CollectTree(root, all, false);
            foreach (GameObject go in all)
            {
                s_GameObjects.Remove(go);
                foreach (Component c in go.m_Components)
                {
                    MonoBehaviour b = c as MonoBehaviour;
                    if ((object)b == null) continue;
                    s_Behaviours.Remove(b);
                    StopCoroutines(b);
                    CancelInvokes(b, null);
                }
            }
        }

        static void CollectTree(GameObject go, List<GameObject> into, bool activeOnly)
        {
            into.Add(go);
            foreach (Transform child in go.m_Transform.m_Children.ToArray())
                if (!activeOnly || child.m_GameObject.m_ActiveSelf) CollectTree(child.m_GameObject, into, activeOnly);
        }

        // ---- activation ----

        internal static void HierarchyActiveChanged(GameObject go, bool active)
        {
            List<GameObject> affected = new List<GameObject>();
            CollectTree(go, affected, true);
            foreach (GameObject g in affected)
            {
                foreach (Component c in g.m_Components.ToArray())
                {
                    MonoBehaviour b = c as MonoBehaviour;
                    if ((object)b == null || b.m_Destroyed) continue;
                    if (active)
                    {
                        if (g.activeInHierarchy) Activate(b);
                    }
                    else Deactivate(b);
                }
            }
        }

        static void Activate(MonoBehaviour b)
        {
            if (b.m_Destroyed) return;
            if (!b.m_Awoken)
            {
                b.m_Awoken = true;
                SendMessageTo(b, "Awake");
                if (b.m_Destroyed || !b.m_GameObject.activeInHierarchy) return;
            }
            if (b.m_Enabled && !b.m_EnableSent)
            {
                b.m_EnableSent = true;
                SendMessageTo(b, "OnEnable");
            }
        }

        static void Deactivate(MonoBehaviour b)
        {
            if (b.m_EnableSent)
            {
                b.m_EnableSent = false;
                SendMessageTo(b, "OnDisable");
            }
            StopCoroutines(b);
        }

        internal static void EnabledChanged(MonoBehaviour b)
        {
            if (b.m_Destroyed || !b.m_Awoken || !b.m_GameObject.activeInHierarchy) return;
            if (b.m_Enabled && !b.m_EnableSent)
            {
                b.m_EnableSent = true;
                SendMessageTo(b, "OnEnable");
            }
            else if (!b.m_Enabled && b.m_EnableSent)
            {
                b.m_EnableSent = false;
                SendMessageTo(b, "OnDisable");
            }
        }

        // ---- destroy ----

        internal static void QueueDestroy(Object obj, float delay)
        {
            s_Destroys.Add(new PendingDestroy { obj = obj, due = delay > 0f ? Time.time + delay : float.NegativeInfinity });
        }

        static void ProcessDestroys()
        {
            for (int round = 0; round < 10 && s_Destroys.Count > 0; round++)
            {
                List<PendingDestroy> due = s_Destroys.FindAll(d => d.due <= Time.time);
                if (due.Count == 0) return;
                s_Destroys.RemoveAll(d => d.due <= Time.time);
                foreach (PendingDestroy d in due) DestroyNow(d.obj);
            }
        }

        internal static void DestroyNow(Object obj)
        {
            if (obj.m_Destroyed) return;
            GameObject go = obj as GameObject;
            if ((object)go != null)
            {
                if (go.activeInHierarchy) HierarchyActiveChanged(go, false);
                DestroyTree(go);
                return;
            }
            if (obj is Transform)
            {
                Debug.LogError("Destroying the transform component is not permitted. Destroy the GameObject instead.");
                return;
            }
            Component c = obj as Component;
            if ((object)c != null) DestroyComponent(c);
            else obj.m_Destroyed = true;
        }

        static void DestroyTree(GameObject go)
        {
            if (go.m_Destroyed) return;
            foreach (Component c in go.m_Components.ToArray())
                if (!(c is Transform)) DestroyComponent(c);
            foreach (Transform child in go.m_Transform.m_Children.ToArray()) DestroyTree(child.m_GameObject);
            Transform t = go.m_Transform;
            if ((object)t.m_Parent != null) t.m_Parent.m_Children.Remove(t);
            t.m_Parent = null;
            t.m_Destroyed = true;
            go.m_Destroyed = true;
            s_GameObjects.Remove(go);
        }

        static void DestroyComponent(Component c)
        {
            if (c.m_Destroyed) return;
            MonoBehaviour b = c as MonoBehaviour;
            if ((object)b != null)
            {
                if (b.m_EnableSent)
                {
                    b.m_EnableSent = false;
                    SendMessageTo(b, "OnDisable");
                }
                if (b.m_Awoken) SendMessageTo(b, "OnDestroy");
                StopCoroutines(b);
                CancelInvokes(b, null);
            }
            c.m_Destroyed = true;
            if ((object)c.m_GameObject != null) c.m_GameObject.m_Components.Remove(c);
        }

        // ---- messages ----

        /// <summary>The instance method of that name (public or not) on the type or its bases below the engine classes.</summary>
        internal static MethodInfo FindMethod(Type type, string name, bool withArgument)
        {
            var key = (type, name, withArgument);
            MethodInfo found;
            if (s_MethodCache.TryGetValue(key, out found)) return found;
            for (Type t = type; t != null && found == null; t = t.BaseType)
            {
                if (t == typeof(MonoBehaviour) || t == typeof(ScriptableObject) || t == typeof(Object)) break;
                MethodInfo none = null, one = null;
                foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (m.Name != name || m.IsGenericMethodDefinition) continue;
                    int n = m.GetParameters().Length;
                    if (n == 0 && none == null) none = m;
                    else if (n == 1 && one == null) one = m;
                }
                found = withArgument ? (one ?? none) : (none ?? one);
            }
            s_MethodCache[key] = found;
            return found;
        }

        internal static bool SendMessageTo(object target, string name) { return SendMessageTo(target, name, null, false); }

        /// <summary>Calls the method by name; an IEnumerator result is started as a coroutine. Exceptions are logged.</summary>
        internal static bool SendMessageTo(object target, string name, object argument, bool hasArgument)
        {
            MethodInfo m = FindMethod(target.GetType(), name, hasArgument);
            if (m == null) return false;
            object[] args = null;
            ParameterInfo[] ps = m.GetParameters();
            if (ps.Length == 1)
            {
                object value = argument;
                Type pt = ps[0].ParameterType;
                if (value == null && pt.IsValueType) value = Activator.CreateInstance(pt);
                if (value != null && !pt.IsInstanceOfType(value))
                {
                    Debug.LogError("Failed to call function " + name + " of class " + target.GetType().Name + ": the argument does not match.");
                    return true;
                }
                args = new[] { value };
            }
            try
            {
                object result = m.Invoke(target, args);
                IEnumerator routine = result as IEnumerator;
                MonoBehaviour b = target as MonoBehaviour;
                if (routine != null && (object)b != null) b.StartCoroutine(routine);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException ?? e);
            }
            catch (Exception e)
            {
                Debug.LogException(e);
            }
            return true;
        }

        // ---- coroutines ----

        internal static void AddCoroutine(Coroutine c) { s_Coroutines.Add(c); }

        internal static List<Coroutine> CoroutinesOf(MonoBehaviour owner)
        {
            List<Coroutine> list = new List<Coroutine>();
            foreach (Coroutine c in s_Coroutines)
                if (!c.m_Done && ReferenceEquals(c.m_Owner, owner)) list.Add(c);
            return list;
        }

        // Coroutines waiting for this one go on at once, like in the engine.
        internal static void CoroutineEnded(Coroutine ended)
        {
            foreach (Coroutine c in s_Coroutines.ToArray())
                if (!c.m_Done && c.m_Wait == Coroutine.Wait.Until && ReferenceEquals(c.m_WaitTarget, ended)
                    && !c.m_Owner.m_Destroyed && c.m_Owner.m_GameObject.activeInHierarchy) c.Resume();
        }

        static void StopCoroutines(MonoBehaviour owner)
        {
            foreach (Coroutine c in s_Coroutines)
                if (ReferenceEquals(c.m_Owner, owner)) c.Stop();
        }

        static void RunCoroutines(Coroutine.Wait phase)
        {
            s_Tick++;
            long tick = s_Tick;
            foreach (Coroutine c in s_Coroutines.ToArray())
            {
                if (c.m_Done || c.m_WaitTick >= tick) continue;
                MonoBehaviour owner = c.m_Owner;
                if (owner.m_Destroyed || !owner.m_GameObject.activeInHierarchy)
                {
                    c.Stop();
                    continue;
                }
                if (c.IsReady(phase)) c.Resume();
            }
            s_Coroutines.RemoveAll(c => c.m_Done);
        }

        // ---- Invoke ----

        internal static void AddInvoke(MonoBehaviour owner, string method, float delay, float rate)
        {
            s_Invokes.Add(new InvokeEntry { owner = owner, method = method, due = Time.time + delay, rate = rate });
        }

        internal static void CancelInvokes(MonoBehaviour owner, string method)
        {
            foreach (InvokeEntry e in s_Invokes)
                if (ReferenceEquals(e.owner, owner) && (method == null || e.method == method)) e.cancelled = true;
            s_Invokes.RemoveAll(e => e.cancelled);
        }

        internal static bool IsInvoking(MonoBehaviour owner, string method)
        {
            foreach (InvokeEntry e in s_Invokes)
                if (!e.cancelled && ReferenceEquals(e.owner, owner) && (method == null || e.method == method)) return true;
            return false;
        }

        // Each due call runs once this frame; a repeating one is then due rate seconds later.
        static void RunInvokes()
        {
            foreach (InvokeEntry e in s_Invokes.ToArray())
            {
                if (e.cancelled || e.due > Time.time) continue;
                if (e.owner.m_Destroyed)
                {
                    e.cancelled = true;
                    continue;
                }
                if (!e.owner.m_GameObject.activeInHierarchy) continue;
                if (e.rate < 0f) e.cancelled = true;
                else e.due += e.rate;
                if (!SendMessageTo(e.owner, e.method))
                    Debug.LogError("Trying to Invoke method: " + e.owner.GetType().Name + "." + e.method + " couldn't be called.");
            }
            s_Invokes.RemoveAll(e => e.cancelled);
        }
    }
}
