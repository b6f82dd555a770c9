/*
 * Holds the scene's mercenary catalogue and answers lookups about it through static methods that
 * go through the single Instance set in Awake. Awake records every entry's UI texture by Index and
 * then drops disabled entries from the list. As a result, texture lookups still work for disabled
 * mercenaries while the other lookups no longer find them. MercenarySelected holds the chosen
 * Index, with -1 meaning none. GetMercenaryAgainst maps an enemy item type to the mercenary type
 * that counters it. After OnDestroy clears Instance, GetMercenary and GetMercenaryIndex return
 * null or -1.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class MercenariesManager : MonoBehaviour
{
    /// <summary>
    /// Set in Awake and cleared in OnDestroy; GetMercenary and GetMercenaryIndex return null or -1
    /// while it is null.
    /// </summary>
    public static MercenariesManager Instance;

    // static
    public static int MercenarySelected = -1;

    /// <summary>
    /// Maps each mercenary Index to its UI texture name; static, so it is cleared and refilled
    /// whenever a manager wakes.
    /// </summary>
    public static Dictionary<int, string> TexturesByItem = new Dictionary<int, string>();

    public List<MercenariesManager.MercenaryInfos> Mercenaries;

    private static MercenariesManager.MercenaryInfos s_currentMercenary;
    /// <summary>
    /// Looks the selected Index up again on each call rather than reusing the cached value.
    /// </summary>
    public static MercenariesManager.MercenaryInfos GetCurrentMercenary()
    {
        if (MercenarySelected == -1)
            return null;

        s_currentMercenary = GetMercenary(MercenarySelected);

        return s_currentMercenary;
    }

    /// <summary>
    /// Compares names ignoring case and returns the entry's Index field, not its list position;
    /// returns -1 when nothing matches.
    /// </summary>
    public int GetMercenaryId(string mercenaryName)
    {
        foreach (MercenaryInfos mercenaryInfo in Mercenaries)
        {
            if (string.Compare(mercenaryInfo.Name, mercenaryName, true) == 0)
                return mercenaryInfo.Index;
        }

        return -1;
    }

    private void OnDestroy() {
        Instance = null;
    }

    private void Awake()
    {
        Instance = this;

        // Filled before disabled entries are removed below, so disabled mercenaries keep a
        // texture; a repeated Index makes Dictionary.Add throw.
        TexturesByItem.Clear();
        foreach (MercenaryInfos mercenaryInfo in Mercenaries) {
            TexturesByItem.Add(mercenaryInfo.Index, mercenaryInfo.UITextureName);
        }

        // remove not enabled ones
        for (int i = Mercenaries.Count - 1; i >= 0; i--) { 
            // Walking the list backwards keeps RemoveAt from shifting entries that have not been
            // checked yet.
            if(!Mercenaries[i].Enabled) {
                Mercenaries.RemoveAt(i);
            }
        }
    }

    public void Initialize()
    {
        s_currentMercenary = null;
    }

    public static bool HasMercenary(MercenaryType type)
    {
        // Returns false when nothing is selected or the selected Index is no longer in the list.
        MercenariesManager.MercenaryInfos currentMercenary = MercenariesManager.GetMercenary(MercenariesManager.MercenarySelected);

        if (currentMercenary == null)
            return false;

        return currentMercenary.ScriptType == type;
    }

    /// <summary>
    /// Searches by the Index field, so indexes need not match list positions; the first match wins.
    /// </summary>
    public static MercenariesManager.MercenaryInfos GetMercenary(int index)
    {
        if (Instance == null)
            return null;

        foreach (MercenaryInfos infos in Instance.Mercenaries)
        {
            if (infos.Index == index)
                return infos;
        }

        return null;
    }

    public static int GetMercenaryIndex(MercenaryType type)
    {
        if (Instance == null)
            return -1;

        for (int i = 0; i < Instance.Mercenaries.Count; i++)
        {
            MercenaryInfos infos = Instance.Mercenaries[i];
            if (infos.ScriptType == type)
                return infos.Index;
        }

        return -1;
    }

    public static MercenaryInfos GetMercenaryInfos(MercenaryType type)
    {
        foreach (MercenaryInfos infos in Instance.Mercenaries)
        {
            if (infos.ScriptType == type)
                return infos;
        }

        return null;
    }

    public static string GetMercenaryTexture(int index)
    {
        // Unknown indexes are logged and fall back to a fixed texture name instead of throwing.
        if (!TexturesByItem.ContainsKey(index))
        {
            Logger.LogError("can't find item " + index, LogLevel.Error, "NONE");
            return "Mercenari_0004";
        }
        return TexturesByItem[index];
    }

    public MercenariesManager.MercenaryInfos GetMercenaryAgainst(int itemIndex)
    {
        // Negative item indexes mean no item; otherwise the item's MicroItem type decides the
        // counter.
        if (itemIndex >= 0)
            return GetMercenaryAgainst(MacroItemInfos.Instance.GetItemFromIndex(itemIndex).MicroItem);

        return null;
    }

    /// <summary>
    /// Each group of item types maps to one counter type, for example Bunker or Soldiers to
    /// AntiTriangle; any type not listed falls through to Normal. The result is null when no
    /// remaining list entry has that type.
    /// </summary>
    public MercenariesManager.MercenaryInfos GetMercenaryAgainst(CommonLoader.SpecialItem itemType)
    {
        if (itemType == CommonLoader.SpecialItem.Bomb || itemType == CommonLoader.SpecialItem.Tesla)
            return GetMercenaryInfos(MercenaryType.AntiMine);

        if (itemType == CommonLoader.SpecialItem.Bunker || itemType == CommonLoader.SpecialItem.Soldiers)
            return GetMercenaryInfos(MercenaryType.AntiTriangle);

        if (itemType == CommonLoader.SpecialItem.Canon)
            return GetMercenaryInfos(MercenaryType.AntiCanon);

        if (itemType == CommonLoader.SpecialItem.DalleTrap || itemType == CommonLoader.SpecialItem.Geyser)
            return GetMercenaryInfos(MercenaryType.AntiGeyserAndDalle);

        if (itemType == CommonLoader.SpecialItem.RotoTank || itemType == CommonLoader.SpecialItem.Tank)
            return GetMercenaryInfos(MercenaryType.AntiTank);

        if (itemType == CommonLoader.SpecialItem.Ruche)
            return GetMercenaryInfos(MercenaryType.AntiFlyer);

        if (itemType == CommonLoader.SpecialItem.Sniper)
            return GetMercenaryInfos(MercenaryType.SniperTarget);

        if (itemType == CommonLoader.SpecialItem.Turret)
            return GetMercenaryInfos(MercenaryType.AntiTurret);

        if (itemType == CommonLoader.SpecialItem.Turtle)
            return GetMercenaryInfos(MercenaryType.AntiTurtle);

        if (itemType == CommonLoader.SpecialItem.Van)
            return GetMercenaryInfos(MercenaryType.AntiVannon);

        return GetMercenaryInfos(MercenaryType.Normal);
    }

    [Serializable]
    public class MercenaryInfos
    {
        /// <summary>
        /// Entries set to false are removed from Mercenaries in Awake.
        /// </summary>
        public bool Enabled = true;
        public bool TemporaryGift = false;
        /// <summary>
        /// Identifier used by every lookup and by MercenarySelected.
        /// </summary>
        public int Index;
        public string Name;
        public string ShootName = "Shoot_0001";
        public string TextureName;
        public int UpgradeIndex;

        // NGUI
        public string UITextureName;

        /// <summary>
        /// Multiplies the team's shoot range in Mercenary.SetTeamInformation, so 1.2 gives 120% of
        /// it.
        /// </summary>
        public float ShootRangePercentToAdd;
        /// <summary>
        /// Replaces the team's shoot rate rather than adding to it.
        /// </summary>
        public float ShootRate;
        public float SoldierSpeedToAdd;
        public float UnitSizeX = 4;
        public float UnitSizeY = 4;

        public Vector3 DrawingOffset;
        public int SortingOffset;

        public MercenaryType ScriptType;

        // description
        private string m_description;
        public string Description;
    }
}
