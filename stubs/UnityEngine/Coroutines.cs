// Stand-in for the Unity engine (UnityEngine.Coroutine, YieldInstruction, WaitForSeconds, WaitForEndOfFrame, WaitForFixedUpdate, AsyncOperation, CustomYieldInstruction): coroutines run by EngineHost.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class YieldInstruction
    {
    }

    /// <summary>Resumes the coroutine once Time.time has advanced by the seconds (scaled time), at the earliest next frame.</summary>
    public sealed class WaitForSeconds : YieldInstruction
    {
        internal float m_Seconds;

        public WaitForSeconds(float seconds) { m_Seconds = seconds; }
    }

    /// <summary>Resumes the coroutine at the end of the current frame (after LateUpdate).</summary>
    public sealed class WaitForEndOfFrame : YieldInstruction
    {
    }

    /// <summary>Resumes the coroutine at the start of the next frame.</summary>
    public sealed class WaitForFixedUpdate : YieldInstruction
    {
    }

    /// <summary>A background operation; a coroutine yielding it waits until isDone.</summary>
    public class AsyncOperation : YieldInstruction
    {
        bool m_IsDone;
        float m_Progress;

        public AsyncOperation() { }

        internal AsyncOperation(bool done) { if (done) Complete(); }

        public bool isDone { get { return m_IsDone; } }

        public float progress { get { return m_Progress; } }

        public bool allowSceneActivation { get; set; } = true;

        public int priority { get; set; }

        public event Action<AsyncOperation> completed;

        /// <summary>Host/stand-in side: sets progress.</summary>
        public void SetProgress(float value) { m_Progress = value; }

        /// <summary>Host/stand-in side: marks the operation done and fires completed.</summary>
        public void Complete()
        {
            if (m_IsDone) return;
            m_IsDone = true;
            m_Progress = 1f;
            Action<AsyncOperation> handler = completed;
            if (handler != null) handler(this);
        }
    }

    /// <summary>A yield that keeps the coroutine waiting while keepWaiting is true (checked once a frame).</summary>
    public abstract class CustomYieldInstruction : IEnumerator
    {
        public abstract bool keepWaiting { get; }

        public object Current { get { return null; } }

        public bool MoveNext() { return keepWaiting; }

        public virtual void Reset() { }
    }

    /// <summary>A running coroutine: a stack of enumerators (nested ones on top) and what it waits for.</summary>
    public sealed class Coroutine : YieldInstruction
    {
        internal enum Wait { NextFrame, Seconds, EndOfFrame, FixedUpdate, Until }

        internal readonly MonoBehaviour m_Owner;
        internal readonly IEnumerator m_Routine;
        internal readonly string m_MethodName;
        readonly Stack<IEnumerator> m_Stack = new Stack<IEnumerator>();
        internal bool m_Done;
        internal Wait m_Wait;
        internal float m_WaitUntilTime;
        internal object m_WaitTarget;
        internal long m_WaitTick;
        internal int m_WaitFrame;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine, string methodName)
        {
            m_Owner = owner;
            m_Routine = routine;
            m_MethodName = methodName;
            m_Stack.Push(routine);
        }

        internal void Stop() { m_Done = true; }

        /// <summary>Whether the thing waited for has come, in the given phase of the frame.</summary>
        internal bool IsReady(Wait phase)
        {
            switch (m_Wait)
            {
                case Wait.NextFrame: return phase == Wait.NextFrame && Time.frameCount > m_WaitFrame;
                case Wait.Seconds: return phase == Wait.NextFrame && Time.frameCount > m_WaitFrame && Time.time >= m_WaitUntilTime;
                case Wait.EndOfFrame: return phase == Wait.EndOfFrame;
                case Wait.FixedUpdate: return phase == Wait.FixedUpdate;
                default:
                    if (phase != Wait.NextFrame) return false;
                    Coroutine other = m_WaitTarget as Coroutine;
                    if ((object)other != null) return other.m_Done;
                    AsyncOperation op = m_WaitTarget as AsyncOperation;
                    return op == null || op.isDone;
            }
        }

        /// <summary>Runs until the next yield (or the end). An exception is logged and ends the coroutine.</summary>
        internal void Resume()
        {
            while (!m_Done)
            {
                IEnumerator top = m_Stack.Peek();
                bool more;
                try
                {
                    more = top.MoveNext();
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                    m_Done = true;
                    return;
                }
                if (m_Done) return;
                if (!more)
                {
                    m_Stack.Pop();
                    if (m_Stack.Count == 0)
                    {
                        m_Done = true;
                        EngineHost.CoroutineEnded(this);
                    }
                    continue;
                }
                object yielded = top.Current;
                IEnumerator nested = yielded as IEnumerator;
                if (nested != null)
                {
                    m_Stack.Push(nested);
                    continue;
                }
                SetWait(yielded);
                return;
            }
        }

        void SetWait(object yielded)
        {
            m_WaitTick = EngineHost.s_Tick;
            m_WaitFrame = Time.frameCount;
            m_WaitTarget = null;
            if (yielded is WaitForSeconds)
            {
                m_Wait = Wait.Seconds;
                m_WaitUntilTime = Time.time + ((WaitForSeconds)yielded).m_Seconds;
            }
            else if (yielded is WaitForEndOfFrame) m_Wait = Wait.EndOfFrame;
            else if (yielded is WaitForFixedUpdate) m_Wait = Wait.FixedUpdate;
            else if (yielded is Coroutine || yielded is AsyncOperation)
            {
                m_Wait = Wait.Until;
                m_WaitTarget = yielded;
            }
            else m_Wait = Wait.NextFrame;
        }
    }
}
