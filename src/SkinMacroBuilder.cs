/// <summary>
/// How the next battle's soldiers look.
/// </summary>
public class SkinMacroBuilder
{
    /// <summary>
    /// The opponent's soldier skin.
    /// </summary>
    public static string SoldierSkin;

    /// <summary>
    /// The sides are swapped, as in a replay.
    /// </summary>
    public static bool Reversed;
}
