// Host API of the engine stand-in (not the engine's own API): what the player and the editor do. It runs
// frames (Start, Update, coroutines, end of frame, deferred destroys), empties the world, registers the
// resources a build would hold and plays a player's device input.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public static class EngineHost
    {
        internal static readonly List<GameObject> s_roots = new List<GameObject>();
        internal static readonly List<MonoBehaviour> s_behaviours = new List<MonoBehaviour>();
        internal static readonly List<Coroutine> s_coroutines = new List<Coroutine>();
        internal static readonly Dictionary<string, Object> s_resources = new Dictionary<string, Object>();
        internal static readonly HashSet<KeyCode> s_keysDown = new HashSet<KeyCode>();
        private static readonly List<KeyValuePair<Object, float>> s_toDestroy = new List<KeyValuePair<Object, float>>();
        private static readonly List<AsyncOperation> s_operations = new List<AsyncOperation>();
        private static readonly List<GameObject> s_prefabs = new List<GameObject>();

        /// <summary>
        /// Runs one frame of deltaTime seconds.
        /// </summary>
        public static void Frame(float deltaTime)
        {
            Time.frameCount++;
            Time.unscaledDeltaTime = deltaTime;
            Time.deltaTime = deltaTime * Time.timeScale;
            Time.time += Time.deltaTime;
            Time.realtimeSinceStartup += deltaTime;

            foreach (AsyncOperation operation in s_operations.ToArray())
            {
                s_operations.Remove(operation);
                operation.m_work();
                operation.isDone = true;
            }
            foreach (MonoBehaviour behaviour in s_behaviours.ToArray())
            {
                if (!behaviour.m_started && behaviour.isActiveAndEnabled)
                {
                    behaviour.m_started = true;
                    behaviour.Send("Start");
                }
            }
            foreach (MonoBehaviour behaviour in s_behaviours.ToArray())
            {
                if (behaviour.m_started && behaviour.isActiveAndEnabled)
                {
                    behaviour.Send("Update");
                }
            }
            StepCoroutines(false);
            StepCoroutines(true);
            foreach (KeyValuePair<Object, float> pending in s_toDestroy.ToArray())
            {
                if (pending.Value <= Time.time)
                {
                    s_toDestroy.Remove(pending);
                    Object.DestroyImmediate(pending.Key);
                }
            }
            s_keysDown.Clear();
        }

        /// <summary>
        /// Runs frames of 1/30 s for that many seconds.
        /// </summary>
        public static void Run(float seconds)
        {
            const float step = 1f / 30f;
            for (float elapsed = 0f; elapsed < seconds - 0.0001f; elapsed += step)
            {
                Frame(step);
            }
        }

        /// <summary>
        /// Empties the world, its prefabs, PlayerPrefs, registered resources, input and time.
        /// </summary>
        public static void Reset()
        {
            foreach (GameObject root in s_roots.Concat(s_prefabs).ToArray())
            {
                Object.DestroyImmediate(root);
            }
            s_roots.Clear();
            s_prefabs.Clear();
            s_behaviours.Clear();
            s_coroutines.Clear();
            s_resources.Clear();
            s_keysDown.Clear();
            SetMouse(Vector2.zero, false);
            SetTouches();
            s_toDestroy.Clear();
            s_operations.Clear();
            PlayerPrefs.DeleteAll();
            Time.time = 0f;
            Time.deltaTime = 0f;
            Time.unscaledDeltaTime = 0f;
            Time.realtimeSinceStartup = 0f;
            Time.frameCount = 0;
            Time.timeScale = 1f;
            Application.loadedLevelName = string.Empty;
            Screen.width = 1024;
            Screen.height = 768;
        }

        /// <summary>
        /// Registers what Resources.Load(path) returns, as the build's Resources folders would hold it.
        /// </summary>
        public static void RegisterResource(string path, Object asset)
        {
            s_resources[path] = asset;
        }

        /// <summary>
        /// Makes the object a prefab, an asset of the build: out of the scene, it gets no message until
        /// Instantiate copies it. Components and children added to it afterwards belong to the prefab.
        /// </summary>
        public static GameObject MakePrefab(GameObject go)
        {
            if (go.activeInHierarchy)
            {
                go.SendActivation(false);
            }
            s_roots.Remove(go);
            s_prefabs.Add(go);
            go.m_asset = true;
            return go;
        }

        /// <summary>
        /// The key goes down now: Input.GetKeyDown is true until the end of the next frame.
        /// </summary>
        public static void PressKey(KeyCode key)
        {
            s_keysDown.Add(key);
        }

        /// <summary>
        /// The mouse is at that position (pixels from the bottom left), its left button down or up.
        /// </summary>
        public static void SetMouse(Vector2 position, bool leftButtonDown)
        {
            Input.s_mousePosition = position;
            Input.s_mouseDown = leftButtonDown;
        }

        /// <summary>
        /// These fingers touch the screen now (none: no touch).
        /// </summary>
        public static void SetTouches(params Touch[] touches)
        {
            Input.s_touches = touches;
        }

        public static void SetScreenSize(int width, int height)
        {
            Screen.width = width;
            Screen.height = height;
        }

        public static void SetPersistentDataPath(string path)
        {
            Application.s_persistentDataPath = path;
        }

        internal static void DestroyLater(Object obj, float delay)
        {
            s_toDestroy.Add(new KeyValuePair<Object, float>(obj, Time.time + delay));
        }

        internal static void Schedule(AsyncOperation operation)
        {
            s_operations.Add(operation);
        }

        private static void StepCoroutines(bool endOfFrame)
        {
            foreach (Coroutine coroutine in s_coroutines.ToArray())
            {
                if (!coroutine.IsDone && coroutine.IsReady(endOfFrame))
                {
                    coroutine.Step();
                }
            }
        }
    }
}
