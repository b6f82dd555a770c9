/// <summary>
/// A social network's features that the game uses.
/// </summary>
public interface ISocialFeaturProvider
{
    /// <summary>
    /// Posts the player's score to the network's leaderboard.
    /// </summary>
    void SendScore();
}
