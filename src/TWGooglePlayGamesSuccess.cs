/*
 * Wiring happens in two stages. Initialize only subscribes to SuccesManager's static init event.
 * That handler hooks the instance's set, update and flush events, then unsubscribes itself so the
 * hookup happens once. Set events unlock achievements by threshold, update events add one step per
 * event, and flushes go to GPGManager.FlushAchievements.
 */
using System;
using System.Collections.Generic;
using System.Linq;

/// <summary>
/// Translates and updates SuccessManager achievements to GooglePlayGames achievements.
/// </summary>
public static class TWGooglePlayGamesSuccess
{
    //XML IDs
    private const string AttackBattleWonTWSuccess = "AA001";
    private const string DefendBattleWonTWSuccess = "AD004";
    private const string LevelWonTWSuccess = "AP000";
    private const string MercenaryAchievement = "AP004";

    //GPG Achievements IDs
    private const string MercenaryAchievementId = "CgkI78unua8dEAIQCw";
    private const string AttackBattleWonAchievementId = "CgkI78unua8dEAIQEA";
    private const string DefendBattleWonAchievementId = "CgkI78unua8dEAIQDA";

    /// <summary>
    /// Level thresholds mapped to achievement IDs; every threshold at or below the won level is
    /// unlocked.
    /// </summary>
    private static readonly Dictionary<int, string> LevelAchievementsIds = new Dictionary<int, string>
    {
        {5, "CgkI78unua8dEAIQAg"},
        {10, "CgkI78unua8dEAIQAw"},
        {15, "CgkI78unua8dEAIQBA"},
        {20, "CgkI78unua8dEAIQBQ"},
        {25, "CgkI78unua8dEAIQBw"},
        {30, "CgkI78unua8dEAIQCA"},
        {35, "CgkI78unua8dEAIQCQ"},
        {40, "CgkI78unua8dEAIQCg"},
    };

    private static Dictionary<string, int> IncrementAchievementsSteps;

    private static Dictionary<string, int> UnlockAchievementsSteps;

    public static void Initialize()
    {
        SuccesManager.OnSuccessManagerInit += OnSuccessManagerInit;
    }

    private static void OnSuccessManagerInit()
    {
        SuccesManager.Instance.OnVarDataSet += OnVarDataSet;
        SuccesManager.Instance.OnVarDataUpdated += OnVarDataUpdated;
        SuccesManager.Instance.OnVarFlush += GPGManager.FlushAchievements;

        SuccesManager.OnSuccessManagerInit -= OnSuccessManagerInit;
    }

    private static void OnVarDataSet(string id, int value)
    {
        switch (id)
        {
            case TWGooglePlayGamesSuccess.MercenaryAchievement:
                // Only the exact value 2 unlocks this achievement; other values do nothing.
                if (value == 2)
                {
                    GPGManager.UnlockAchievement(MercenaryAchievementId);
                }
                break;

            case TWGooglePlayGamesSuccess.LevelWonTWSuccess:
                // Dictionary key order isn't guaranteed, so the keys are sorted ascending, and the
                // break below relies on that order. For a value of 17, levels 5, 10 and 15 are
                // unlocked and the loop stops at 20.
                List<int> achiementIdsSortedByLevel = LevelAchievementsIds.Keys.ToList();
                achiementIdsSortedByLevel.Sort();
                foreach (int level in achiementIdsSortedByLevel)
                {
                    if (value < level)
                    {
                        break;
                    }
                    GPGManager.UnlockAchievement(LevelAchievementsIds[level]);
                }

                break;
        }
    }

    private static void OnVarDataUpdated(string id, int value)
    {
        switch (id)
        {
            case TWGooglePlayGamesSuccess.DefendBattleWonTWSuccess:
                // Each update adds exactly one step, whatever value is passed.
                GPGManager.IncrementAchievement(DefendBattleWonAchievementId, 1, true);
                break;
            case TWGooglePlayGamesSuccess.AttackBattleWonTWSuccess:
                GPGManager.IncrementAchievement(AttackBattleWonAchievementId, 1, true);
                break;
        }
    }
}
