// Stand-in for the Unity engine (UnityEngine.Screen): the device's screen size, set by EngineHost.SetScreenSize.
namespace UnityEngine
{
    public static class Screen
    {
        public static int width { get; internal set; } = 1024;
        public static int height { get; internal set; } = 768;
    }
}
