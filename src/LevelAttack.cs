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
    public static MapDescription OpponentMapDescription = new MapDescription();
}
