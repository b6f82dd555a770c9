/// <summary>
/// The building map's tutorial.
/// </summary>
public class TutoMacroManager
{
    /// <summary>
    /// Set while the tutorial waits for the player's click.
    /// </summary>
    public static bool WaitPlayerInput;
}
