/// <summary>
/// How the next battle's soldiers look.
/// </summary>
public class SkinMacroBuilder
{
    /// <summary>
    /// The opponent's soldier skin.
    /// </summary>
    public static string SoldierSkin;
}
