using System.Collections.Generic;

/// <summary>
/// A territory the player may claim, and its difficulties.
/// </summary>
public class TerritoryChoice
{
    public int AreaId;
    public bool Available;
    public List<TerritoryInfos> Difficulties = new List<TerritoryInfos>();
}
