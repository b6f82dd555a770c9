using System.Collections.Generic;

/// <summary>
/// The player's stock of items: how many of each they own.
/// </summary>
public class Inventory
{
    public readonly Dictionary<ItemInfos, int> Items = new Dictionary<ItemInfos, int>();

    public int GetCount(ItemInfos item)
    {
        int count;
        return Items.TryGetValue(item, out count) ? count : 0;
    }
}
