/// <summary>
/// Scores and rewards of the game.
/// </summary>
public class ScoringLevel
{
    /// <summary>
    /// Prisms won and not yet granted.
    /// </summary>
    public static int PrismToAdd;

    /// <summary>
    /// The score data of the map being played, cached; cleared before a revenge.
    /// </summary>
    public static SimpleJSON.JSONNode MapScoringData;

    /// <summary>
    /// Whether the battle is a revenge.
    /// </summary>
    public static bool IsRevenge;

    /// <summary>
    /// The player's soldiers still alive in the battle.
    /// </summary>
    public static int LocalCurrentSolidier;
}
