/// <summary>
/// Power-up state shared by the game: music waits while a power-up jingle plays.
/// </summary>
public class PowerUpsManager
{
    /// <summary>
    /// How many power-up jingles play now.
    /// </summary>
    public static int PlayingPowerUpMusic;
}
