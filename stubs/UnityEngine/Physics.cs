// Stand-in for the Unity engine (UnityEngine.Physics): no physics world is rebuilt, so a ray hits nothing.
namespace UnityEngine
{
    public static class Physics
    {
        public static bool Raycast(Ray ray, float distance, int layerMask)
        {
            return false;
        }
    }
}
