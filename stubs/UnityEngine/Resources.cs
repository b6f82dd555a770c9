// Stand-in for the Unity engine (UnityEngine.Resources): what the host registered under a path
// (prefabs are engine data).
namespace UnityEngine
{
    public static class Resources
    {
        public static Object Load(string path)
        {
            Object asset;
            return EngineHost.s_resources.TryGetValue(path, out asset) ? asset : null;
        }

        public static void UnloadAsset(Object asset)
        {
        }
    }
}
