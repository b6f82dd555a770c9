/// <summary>
/// Game-wide tuning values.
/// </summary>
public static class GlobalsVariables
{
    /// <summary>
    /// Extra mercenary life, as a fraction of its own.
    /// </summary>
    public static float MercsHPBoost;

    /// <summary>
    /// How many times a mercenary comes back after a death.
    /// </summary>
    public static int MercsReviveCount;
}
