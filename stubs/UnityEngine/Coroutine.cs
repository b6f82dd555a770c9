// Stand-in for the Unity engine (UnityEngine.Coroutine): runs its routine to each yield and resumes it
// when what it waits for is ready (a frame, scaled seconds, the end of the frame, a WWW, a load, another
// coroutine).
using System.Collections;

namespace UnityEngine
{
    public sealed class Coroutine : YieldInstruction
    {
        internal readonly MonoBehaviour m_owner;
        private readonly IEnumerator m_routine;
        private object m_waitFor;
        private int m_frame;
        private float m_resumeTime;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            m_owner = owner;
            m_routine = routine;
        }

        internal bool IsDone { get; private set; }

        internal void Stop()
        {
            IsDone = true;
            EngineHost.s_coroutines.Remove(this);
        }

        internal bool IsReady(bool endOfFrame)
        {
            if (m_waitFor is WaitForEndOfFrame)
            {
                return endOfFrame && Time.frameCount >= m_frame;
            }
            if (endOfFrame)
            {
                return false;
            }
            if (m_waitFor is WaitForSeconds)
            {
                return Time.time >= m_resumeTime;
            }
            if (m_waitFor is WWW)
            {
                return ((WWW)m_waitFor).isDone;
            }
            if (m_waitFor is AsyncOperation)
            {
                return ((AsyncOperation)m_waitFor).isDone;
            }
            if (m_waitFor is Coroutine)
            {
                return ((Coroutine)m_waitFor).IsDone;
            }
            return Time.frameCount > m_frame;
        }

        internal void Step()
        {
            if (IsDone)
            {
                return;
            }
            bool more;
            try
            {
                more = m_routine.MoveNext();
            }
            catch
            {
                // A throwing routine ends here and its exception leaves the frame being run, where
                // Unity logs it, ends only that coroutine and goes on with the frame.
                Stop();
                throw;
            }
            if (!more)
            {
                Stop();
                return;
            }
            m_waitFor = m_routine.Current;
            m_frame = Time.frameCount;
            if (m_waitFor is WaitForSeconds)
            {
                m_resumeTime = Time.time + ((WaitForSeconds)m_waitFor).m_seconds;
            }
        }
    }
}
