using UnityEngine;

/// <summary>
/// Remembers the player's answer to the rate-the-game question (PlayerPrefs "RateResult").
/// </summary>
public static class RateUtils
{
    public const string RateResult = "RateResult";

    public static void OnRatedResult()
    {
        PlayerPrefs.SetString(RateResult, "Rated");
    }

    public static void OnRemindResult()
    {
        PlayerPrefs.SetString(RateResult, "Remind");
    }

    public static void OnDeclineResult()
    {
        PlayerPrefs.SetString(RateResult, "Declined");
    }
}
