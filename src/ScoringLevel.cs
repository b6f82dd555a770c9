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
    /// The player's soldiers still alive in the battle.
    /// </summary>
    public static int LocalCurrentSolidier;
}
