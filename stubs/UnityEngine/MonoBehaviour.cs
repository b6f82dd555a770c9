// Stand-in for the Unity engine (UnityEngine.MonoBehaviour): the base of the scripts, with coroutines
// that live and die with this behaviour's object.
using System.Collections;

namespace UnityEngine
{
    public class MonoBehaviour : Behaviour
    {
        internal bool m_started;

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            Coroutine coroutine = new Coroutine(this, routine);
            EngineHost.s_coroutines.Add(coroutine);
            coroutine.Step();
            return coroutine;
        }

        public void StopAllCoroutines()
        {
            foreach (Coroutine coroutine in EngineHost.s_coroutines.ToArray())
            {
                if (coroutine.m_owner == this)
                {
                    coroutine.Stop();
                }
            }
        }

        internal override void Deactivate()
        {
            base.Deactivate();
            StopAllCoroutines();
        }

        internal override void OnDestroyed()
        {
            base.OnDestroyed();
            StopAllCoroutines();
            EngineHost.s_behaviours.Remove(this);
        }
    }
}
