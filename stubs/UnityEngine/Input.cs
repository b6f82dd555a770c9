// Stand-in for the Unity engine (UnityEngine.Input): the device's keys, as EngineHost.PressKey plays them.
namespace UnityEngine
{
    public static class Input
    {
        public static bool GetKeyDown(KeyCode key)
        {
            return EngineHost.s_keysDown.Contains(key);
        }
    }
}
