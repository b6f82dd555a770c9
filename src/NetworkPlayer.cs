using System.Collections.Generic;
using System.Linq;
using SimpleJSON;
using UnityEngine;

/// <summary>
/// A player's profile as the server sends it (GetPlayer).
/// </summary>
public class NetworkPlayer
{
    public int ID;
    public string Name;
    public int ColorID;
    public Color Color;
    public int Money;
    public int HardCurrency;
    public int Keys;
    public int InviteRemaining;
    public int TutorialStep;
    public int Elo;
    public string SoldierSkinName;
    public int CurrentTitle;

    /// <summary>
    /// The players this player took revenge on.
    /// </summary>
    public readonly List<int> RevengesDone = new List<int>();

    /// <summary>
    /// The difficulty the player owns in each territory, by area id.
    /// </summary>
    public readonly Dictionary<int, int> Territories = new Dictionary<int, int>();

    /// <summary>
    /// The collection items the player owns, the medals they pinned, and their hidden cosmetics.
    /// </summary>
    public readonly List<int> Items;
    public readonly List<int> Medals;
    public readonly List<string> HiddenItems;

    public NetworkPlayer(JSONNode node)
    {
        ID = node["id"].AsInt;
        Name = node["name"];
        ColorID = node["color"].AsInt;
        Color = ColorTool.GetColorFromIndex(ColorID);
        Money = node["money"].AsInt;
        HardCurrency = node["hard_currency"].AsInt;
        Keys = node["keys"].AsInt;
        InviteRemaining = node["invite_remaining"].AsInt;
        TutorialStep = node["tutorial_step"].AsInt;
        Elo = node["elo"].AsInt;
        SoldierSkinName = node["soldier_skin"];
        CurrentTitle = node["title"].AsInt;
        Items = Read(node["items"]).Select(item => item.AsInt).ToList();
        Medals = Read(node["medals"]).Select(item => item.AsInt).ToList();
        HiddenItems = Read(node["hidden_items"]).Select(item => item.Value).ToList();
    }

    private static IEnumerable<JSONNode> Read(JSONNode array)
    {
        for (int i = 0; i < array.Count; i++)
        {
            yield return array[i];
        }
    }

    public List<int> GetAllMedals()
    {
        return new List<int>(Medals);
    }

    public bool HasHiddenItem(string item)
    {
        return HiddenItems.Contains(item);
    }

    public void DepinMedal(int medal)
    {
        Medals.Remove(medal);
    }

    public void AddRevengeDone(int playerId)
    {
        RevengesDone.Add(playerId);
    }

    public void UnlockNewTerritory(int areaId, int difficulty)
    {
        int owned;
        Territories.TryGetValue(areaId, out owned);
        Territories[areaId] = Mathf.Max(owned, difficulty);
    }

    /// <summary>
    /// Lowers min to the lowest difficulty among the player's territories, when they have any.
    /// </summary>
    public void GetMinTerritoryDifficulty(ref int min)
    {
        if (Territories.Count > 0)
        {
            min = Territories.Values.Min();
        }
    }
}
