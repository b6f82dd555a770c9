/*
 * Looks up territory choices by area id and, through each choice, one difficulty's prices or the
 * lowest difficulty number; every lookup goes through GetTerritoryChoice.
 */
using System.Collections.Generic;
using System.Linq;

/// <summary>
/// The territories of the building map and their difficulties.
/// </summary>
public class TerritoriesManager
{
    public static TerritoriesManager Instance = new TerritoriesManager();

    public readonly List<TerritoryChoice> Choices = new List<TerritoryChoice>();

    public TerritoryChoice GetTerritoryChoice(int areaId)
    {
        return Choices.Find(choice => choice.AreaId == areaId);
    }

    public TerritoryInfos GetTerritoryInfos(int areaId, int difficulty)
    {
        // An unknown area makes GetTerritoryChoice return null, so this throws; an unknown
        // difficulty gives null.
        return GetTerritoryChoice(areaId).Difficulties.Find(infos => infos.Difficulty == difficulty);
    }

    public int GetLowestLevel(int areaId)
    {
        // Throws when the area has no difficulties.
        return GetTerritoryChoice(areaId).Difficulties.Min(infos => infos.Difficulty);
    }
}
