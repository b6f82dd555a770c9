namespace UnityEngine
{
    /// <summary>
    /// The game's log: errors and warnings with a level and a category, written through Debug.
    /// </summary>
    public static class Logger
    {
        public static void LogError(string message, LogLevel level = LogLevel.Normal, string category = "NONE")
        {
            Debug.LogError("[" + category + "][" + level + "] " + message);
        }

        public static void LogWarning(string message, LogLevel level, string category)
        {
            Debug.LogWarning("[" + category + "][" + level + "] " + message);
        }
    }
}
