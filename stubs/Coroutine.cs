// Plain stand-in of the engine's coroutines: not the engine, only what the game's scripts call.
using System.Collections;

namespace UnityEngine
{
    public sealed class Coroutine
    {
        readonly MonoBehaviour m_Owner;
        readonly IEnumerator m_Routine;
        double m_Until;
        int m_Frame;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            m_Owner = owner;
            m_Routine = routine;
        }

        internal bool IsDue
        {
            get { return m_Frame < Engine.s_FrameCount && Time.s_Time + 1e-4 >= m_Until; }
        }

        /// <summary>
        /// Runs to the next yield; the engine drops it when it ends or its object is gone or
        /// inactive.
        /// </summary>
        internal void Step()
        {
            Engine.s_Coroutines.Remove(this);
            if (!m_Owner || !m_Owner.gameObject.activeInHierarchy || !m_Routine.MoveNext())
            {
                return;
            }
            WaitForSeconds wait = m_Routine.Current as WaitForSeconds;
            m_Until = Time.s_Time + (wait != null ? wait.m_Seconds : 0);
            m_Frame = Engine.s_FrameCount;
            Engine.s_Coroutines.Add(this);
        }
    }
}
