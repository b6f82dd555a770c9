namespace UnityEngine
{
    /// <summary>
    /// How serious a logged message is.
    /// </summary>
    public enum LogLevel
    {
        Low,
        Normal,
        Medium,
        High,
        Error
    }
}
