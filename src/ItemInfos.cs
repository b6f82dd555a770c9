using System;
using UnityEngine;

/// <summary>
/// One item a player places on their map: what it is in battle, its upgrade, look, cost and tech-tree state.
/// </summary>
[Serializable]
public class ItemInfos : IComparable<ItemInfos>
{
    /// <summary>
    /// What the item is in battle.
    /// </summary>
    public CommonLoader.SpecialItem MicroItem;
    public int UpgradeIndex;
    public string TextureName;

    /// <summary>
    /// The item's category: a tile holds one item of each.
    /// </summary>
    public int Type;

    /// <summary>
    /// How many of this item stand on the map.
    /// </summary>
    public int CurrentCount;
    public bool TechTreeActivated;
    public float OnMapScale = 1f;
    public float Scale = 1f;
    public Vector3 ItemSelectionOffset;
    public int Cost;

    public int GetCost()
    {
        return Cost;
    }

    /// <summary>
    /// By battle item, then by upgrade.
    /// </summary>
    public int CompareTo(ItemInfos other)
    {
        int byItem = MicroItem.CompareTo(other.MicroItem);
        return byItem != 0 ? byItem : UpgradeIndex.CompareTo(other.UpgradeIndex);
    }
}
