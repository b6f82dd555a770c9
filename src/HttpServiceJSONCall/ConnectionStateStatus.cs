namespace HttpServiceJSONCall
{
    /// <summary>
    /// Outcome of a server call.
    /// </summary>
    public enum ConnectionStateStatus
    {
        Success,
        Error
    }
}
