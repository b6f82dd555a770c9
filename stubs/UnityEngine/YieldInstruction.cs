// Stand-in for the Unity engine (UnityEngine.YieldInstruction): what a coroutine yields to wait.
namespace UnityEngine
{
    public class YieldInstruction
    {
    }
}
