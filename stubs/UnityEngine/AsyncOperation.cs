// Stand-in for the Unity engine (UnityEngine.AsyncOperation): a scene load that completes on the next frame.
using System;

namespace UnityEngine
{
    public class AsyncOperation : YieldInstruction
    {
        internal Action m_work;

        public bool isDone { get; internal set; }
    }
}
