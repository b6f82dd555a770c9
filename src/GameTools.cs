using UnityEngine;

/// <summary>
/// The game's global state and helpers.
/// </summary>
public static class GameTools
{
    /// <summary>
    /// This build's version, compared with the version other players' records carry.
    /// </summary>
    public const string Version = "1.0";

    /// <summary>
    /// The logged-in player, once the server has sent them.
    /// </summary>
    public static NetworkPlayer Player;

    public static Color EnemyColor;

    /// <summary>
    /// The player's colour, or the one saved on this device while there is no player yet.
    /// </summary>
    public static Color PlayerColor
    {
        get { return Player != null ? Player.Color : PlayerPrefsX.GetColor("PlayerColor"); }
    }

    public static string GetPlayerPseudo()
    {
        return PlayerPrefs.GetString("Login");
    }

    public static string GetPlayerHash()
    {
        return PlayerPrefs.GetString("Hash");
    }

    /// <summary>
    /// The player's server id; 0 while this device has no account.
    /// </summary>
    public static int GetPlayerID()
    {
        return Player != null ? Player.ID : 0;
    }

    public static bool IsSuperiorVersion(string otherVersion)
    {
        return new System.Version(otherVersion) > new System.Version(Version);
    }

    /// <summary>
    /// Sorts the screen's aspect (long side over short side) into the nearest of 4:3, 16:10 and 16:9.
    /// </summary>
    public static SCREEN_RATIO GetScreenRation()
    {
        float aspect = (float)Mathf.Max(Screen.width, Screen.height) / Mathf.Min(Screen.width, Screen.height);
        if (aspect < (4f / 3f + 16f / 10f) / 2f)
        {
            return SCREEN_RATIO.RATIO_4_3;
        }
        if (aspect < (16f / 10f + 16f / 9f) / 2f)
        {
            return SCREEN_RATIO.RATIO_16_10;
        }
        return SCREEN_RATIO.RATIO_16_9;
    }
}
