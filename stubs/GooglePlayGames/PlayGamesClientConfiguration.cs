// Stand-in for the Google Play Games plug-in (GooglePlayGames.BasicApi.PlayGamesClientConfiguration): the
// platform's settings, made by its Builder.
namespace GooglePlayGames.BasicApi
{
    public class PlayGamesClientConfiguration
    {
        public bool SavedGamesEnabled { get; private set; }

        public class Builder
        {
            private bool m_savedGames;

            public Builder EnableSavedGames()
            {
                m_savedGames = true;
                return this;
            }

            public PlayGamesClientConfiguration Build()
            {
                return new PlayGamesClientConfiguration { SavedGamesEnabled = m_savedGames };
            }
        }
    }
}
