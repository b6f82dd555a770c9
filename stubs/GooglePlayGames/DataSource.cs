// Stand-in for the Google Play Games plug-in's saved-game namespace (GooglePlayGames.BasicApi.SavedGame),
// which the game imports: where a saved game is read from.
namespace GooglePlayGames.BasicApi.SavedGame
{
    public enum DataSource
    {
        ReadCacheOrNetwork,
        ReadNetworkOnly
    }
}
