// Stand-in for the Google Play Games plug-in (GooglePlayGames.OurUtils.PlayGamesHelperObject): the game's
// code already runs on the game thread here, so the action runs at once.
using System;

namespace GooglePlayGames.OurUtils
{
    public class PlayGamesHelperObject
    {
        public static void RunOnGameThread(Action action)
        {
            action();
        }
    }
}
