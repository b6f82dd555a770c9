// Stand-in for the Unity engine (UnityEngine.Input): the device's keys, mouse and touches, as the
// EngineHost plays them (PressKey, SetMouse, SetTouches).
namespace UnityEngine
{
    public static class Input
    {
        internal static Vector3 s_mousePosition;
        internal static bool s_mouseDown;
        internal static Touch[] s_touches = new Touch[0];

        public static bool GetKeyDown(KeyCode key)
        {
            return EngineHost.s_keysDown.Contains(key);
        }

        public static bool GetMouseButton(int button)
        {
            return button == 0 && s_mouseDown;
        }

        public static Vector3 mousePosition
        {
            get { return s_mousePosition; }
        }

        public static int touchCount
        {
            get { return s_touches.Length; }
        }

        public static Touch GetTouch(int index)
        {
            return s_touches[index];
        }
    }
}
