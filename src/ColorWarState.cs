using System.Collections.Generic;

/// <summary>
/// The player's colour-war team and the support bonuses it gives in battle.
/// </summary>
public class ColorWarState
{
    public enum ColorWarBonusSupport
    {
        MercLifeDoubled,
        MercenaryDeathBlast
    }

    public static readonly List<ColorWarBonusSupport> SupportBonuses = new List<ColorWarBonusSupport>();

    public static bool HasSupportBonus(ColorWarBonusSupport bonus)
    {
        return SupportBonuses.Contains(bonus);
    }
}
