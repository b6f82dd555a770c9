/// <summary>
/// Reports the player's Elo, cast to long, to one Play Games leaderboard through GPGManager.
/// </summary>
public class TWGooglePlayGamesLeaderboard : ISocialFeaturProvider
{
    private const string LeaderBoardId = "YOUR_LEADERBOARD_ID";
    public void SendScore()
    {
       GPGManager.PostScoreToLeaderBoard((long)GameTools.Player.Elo, LeaderBoardId, ScoreSended);
    }

    private static void ScoreSended(bool success)
    {

    }
}
