/// <summary>
/// One difficulty of a territory and its price in soft money and in hard currency.
/// </summary>
public class TerritoryInfos
{
    public int Difficulty;
    public int MoneyCost;
    public int StrongMoneyCost;
}
