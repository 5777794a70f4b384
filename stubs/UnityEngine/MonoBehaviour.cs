// Stand-in for the Unity engine (UnityEngine.Behaviour, MonoBehaviour, ScriptableObject): enabled state, coroutines, Invoke; messages are sent by EngineHost.
using System;
using System.Collections;
using System.Reflection;

namespace UnityEngine
{
    public class Behaviour : Component
    {
        internal bool m_Enabled = true;

        /// <summary>Turning a MonoBehaviour on or off sends OnEnable/OnDisable when its GameObject is active.</summary>
        public bool enabled
        {
            get { return m_Enabled; }
            set
            {
                if (m_Enabled == value) return;
                m_Enabled = value;
                MonoBehaviour b = this as MonoBehaviour;
                if ((object)b != null) EngineHost.EnabledChanged(b);
            }
        }

        public bool isActiveAndEnabled
        {
            get { return m_Enabled && !m_Destroyed && (object)m_GameObject != null && m_GameObject.activeInHierarchy; }
        }
    }

    /// <summary>
    /// The base of scripts. EngineHost sends Awake, OnEnable, Start, Update, LateUpdate, OnDisable, OnDestroy,
    /// OnApplicationPause, OnApplicationQuit and OnLevelWasLoaded by name, like the engine.
    /// </summary>
    public class MonoBehaviour : Behaviour
    {
        internal bool m_Awoken;      // Awake was sent
        internal bool m_Started;     // Start was sent
        internal bool m_EnableSent;  // OnEnable was sent and OnDisable not yet

        public static void print(object message) { Debug.Log(message); }

        // ---- coroutines ----

        /// <summary>Runs the routine to its first yield now, then on the frame loop. Needs an active GameObject.</summary>
        public Coroutine StartCoroutine(IEnumerator routine) { return StartCoroutine(routine, null); }

        Coroutine StartCoroutine(IEnumerator routine, string methodName)
        {
            if (routine == null)
            {
                Debug.LogError("StartCoroutine: routine is null");
                return null;
            }
            if (m_Destroyed || (object)m_GameObject == null || !m_GameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + name + "' is inactive!");
                return null;
            }
            Coroutine c = new Coroutine(this, routine, methodName);
            EngineHost.AddCoroutine(c);
            c.Resume();
            return c;
        }

        public Coroutine StartCoroutine(string methodName) { return StartCoroutine(methodName, null); }

        /// <summary>Starts the IEnumerator method of that name (public or private), with one argument if given.</summary>
        public Coroutine StartCoroutine(string methodName, object value)
        {
            MethodInfo m = EngineHost.FindMethod(GetType(), methodName, value != null);
            if (m == null || !typeof(IEnumerator).IsAssignableFrom(m.ReturnType))
            {
                Debug.LogError("Coroutine '" + methodName + "' couldn't be started!");
                return null;
            }
            IEnumerator routine;
            try
            {
                routine = (IEnumerator)m.Invoke(this, m.GetParameters().Length == 1 ? new[] { value } : null);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException ?? e);
                return null;
            }
            return StartCoroutine(routine, methodName);
        }

        public void StopCoroutine(IEnumerator routine)
        {
            if (routine == null) return;
            foreach (Coroutine c in EngineHost.CoroutinesOf(this))
                if (ReferenceEquals(c.m_Routine, routine)) c.Stop();
        }

        public void StopCoroutine(Coroutine routine)
        {
            if ((object)routine != null && ReferenceEquals(routine.m_Owner, this)) routine.Stop();
        }

        public void StopCoroutine(string methodName)
        {
            foreach (Coroutine c in EngineHost.CoroutinesOf(this))
                if (c.m_MethodName == methodName) c.Stop();
        }

        public void StopAllCoroutines()
        {
            foreach (Coroutine c in EngineHost.CoroutinesOf(this)) c.Stop();
        }

        // ---- Invoke (on scaled time) ----

        public void Invoke(string methodName, float time) { EngineHost.AddInvoke(this, methodName, time, -1f); }

        /// <summary>Calls the method after time seconds, then every repeatRate seconds (at most once a frame).</summary>
        public void InvokeRepeating(string methodName, float time, float repeatRate)
        {
            EngineHost.AddInvoke(this, methodName, time, Math.Max(0f, repeatRate));
        }

        public void CancelInvoke() { EngineHost.CancelInvokes(this, null); }

        public void CancelInvoke(string methodName) { EngineHost.CancelInvokes(this, methodName); }

        public bool IsInvoking() { return EngineHost.IsInvoking(this, null); }

        public bool IsInvoking(string methodName) { return EngineHost.IsInvoking(this, methodName); }
    }

    public class ScriptableObject : Object
    {
        public static ScriptableObject CreateInstance(Type type)
        {
            ScriptableObject so = (ScriptableObject)Activator.CreateInstance(type, true);
            EngineHost.SendMessageTo(so, "Awake");
            EngineHost.SendMessageTo(so, "OnEnable");
            return so;
        }

        public static T CreateInstance<T>() where T : ScriptableObject { return (T)CreateInstance(typeof(T)); }
    }
}
