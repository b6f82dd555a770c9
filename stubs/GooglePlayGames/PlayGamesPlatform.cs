// Stand-in for the Google Play Games plug-in (GooglePlayGames.PlayGamesPlatform), a sign-in service: signed out,
// with no user, until the host's or a test's own SetUser call; then Authenticate signs that user in, and the
// scores and achievements sent while signed in are kept for them. Callbacks get whether the call succeeded.
using System;
using System.Collections.Generic;
using GooglePlayGames.BasicApi;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames
{
    public class PlayGamesPlatform
    {
        private static PlayGamesPlatform s_instance;

        public static bool DebugLogEnabled;

        public readonly Dictionary<string, long> Scores = new Dictionary<string, long>();
        public readonly Dictionary<string, double> Achievements = new Dictionary<string, double>();
        public readonly List<string> ShownScreens = new List<string>();
        public PlayGamesClientConfiguration Configuration;
        private PlayGamesLocalUser m_user = new PlayGamesLocalUser(null, null, null, null);

        public static PlayGamesPlatform Instance
        {
            get { return s_instance ?? (s_instance = new PlayGamesPlatform()); }
        }

        public ILocalUser localUser
        {
            get { return m_user; }
        }

        /// <summary>
        /// Host API: a new session whose user signs in at the next Authenticate (id null: no user).
        /// </summary>
        public static void SetUser(string id, string idToken, string accessToken, string email)
        {
            s_instance = new PlayGamesPlatform();
            s_instance.m_user = new PlayGamesLocalUser(id, idToken, accessToken, email);
        }

        /// <summary>
        /// What Google tells a server about an id token: the id of the signed-in user it was given to.
        /// </summary>
        public static string UserIdOf(string idToken)
        {
            PlayGamesLocalUser user = Instance.m_user;
            return user.authenticated && idToken == user.idToken ? user.id : null;
        }

        public static PlayGamesPlatform InitializeInstance(PlayGamesClientConfiguration configuration)
        {
            Instance.Configuration = configuration;
            return Instance;
        }

        public void SignOut()
        {
            m_user.authenticated = false;
        }

        public void ReportScore(long score, string board, Action<bool> callback)
        {
            Answer(() => Scores[board] = score, callback);
        }

        public void ReportProgress(string achievementID, double progress, Action<bool> callback)
        {
            Answer(() => Achievements[achievementID] = progress, callback);
        }

        public void IncrementAchievement(string achievementID, int steps, Action<bool> callback)
        {
            double current;
            Achievements.TryGetValue(achievementID, out current);
            Answer(() => Achievements[achievementID] = current + steps, callback);
        }

        public void ShowLeaderboardUI()
        {
            ShownScreens.Add("Leaderboards");
        }

        public void ShowLeaderboardUI(string leaderboardId)
        {
            ShownScreens.Add("Leaderboard " + leaderboardId);
        }

        public void ShowAchievementsUI()
        {
            ShownScreens.Add("Achievements");
        }

        private void Answer(Action keep, Action<bool> callback)
        {
            if (m_user.authenticated)
            {
                keep();
            }
            if (callback != null)
            {
                callback(m_user.authenticated);
            }
        }
    }
}
