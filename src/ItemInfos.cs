using System;

/// <summary>
/// One item a player places on their map.
/// </summary>
[Serializable]
public class ItemInfos
{
    /// <summary>
    /// What the item is in battle.
    /// </summary>
    public CommonLoader.SpecialItem MicroItem;
}
