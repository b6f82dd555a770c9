/// <summary>
/// Where a quest stands: under way, its reward ready, or claimed.
/// </summary>
public enum SuccesState
{
    Locked,
    Unlocked,
    Completed
}
