using UnityEngine;

/// <summary>
/// The game's global state and helpers.
/// </summary>
public static class GameTools
{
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
