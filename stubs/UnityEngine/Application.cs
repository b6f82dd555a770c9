// Stand-in for the Unity engine (UnityEngine.Application): scene loads (every root object not kept by
// DontDestroyOnLoad is destroyed, then what was kept gets OnLevelWasLoaded, with level 0 as scenes have no build
// index here; the host builds what the new scene holds), the data folder and OpenURL
// (the URLs are kept).
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Application
    {
        internal static string s_persistentDataPath = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "GamePersistentData");

        /// <summary>
        /// Every URL the game asked the device to open, in order.
        /// </summary>
        public static readonly List<string> OpenedURLs = new List<string>();

        public static string loadedLevelName { get; internal set; }

        public static string persistentDataPath
        {
            get
            {
                System.IO.Directory.CreateDirectory(s_persistentDataPath);
                return s_persistentDataPath;
            }
        }

        public static void LoadLevel(string name)
        {
            foreach (GameObject root in EngineHost.s_roots.ToArray())
            {
                if (!root.m_keepOnLoad)
                {
                    Object.DestroyImmediate(root);
                }
            }
            loadedLevelName = name;
            foreach (GameObject root in EngineHost.s_roots.ToArray())
            {
                foreach (Component component in root.GetComponentsInChildren<Component>())
                {
                    component.Send("OnLevelWasLoaded", 0);
                }
            }
        }

        public static AsyncOperation LoadLevelAsync(string levelName)
        {
            AsyncOperation operation = new AsyncOperation();
            operation.m_work = () => LoadLevel(levelName);
            EngineHost.Schedule(operation);
            return operation;
        }

        public static void OpenURL(string url)
        {
            OpenedURLs.Add(url);
        }
    }
}
