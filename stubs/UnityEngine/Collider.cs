// Stand-in for the Unity engine (UnityEngine.Collider): what NGUI hit-tests; turned off, its object takes
// no more clicks. There is no physics world.
namespace UnityEngine
{
    public class Collider : Component
    {
        public bool enabled = true;
    }
}
