/// <summary>
/// State of the attack scene: which of the opponent's maps is attacked and what stands on them.
/// </summary>
public class LevelAttack
{
    /// <summary>
    /// The defender being attacked.
    /// </summary>
    public static NetworkPlayer PlayerToAttack;
    public static int CurrentMapToAttackSelected;

    /// <summary>
    /// The scene replays a recorded attack.
    /// </summary>
    public static bool ReplayMode;
    public static MapDescription OpponentMapDescription = new MapDescription();

    /// <summary>
    /// Prepares an attack on PlayerToAttack: their first map, nothing known of it yet, no replay.
    /// </summary>
    public static void StartNewAttack()
    {
        CurrentMapToAttackSelected = 0;
        OpponentMapDescription = new MapDescription();
        ReplayMode = false;
    }
}
