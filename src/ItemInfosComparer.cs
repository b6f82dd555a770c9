using System.Collections.Generic;

/// <summary>
/// The order of the item grid: the items the tech tree has unlocked first, then the cheapest.
/// </summary>
public class ItemInfosComparer : IComparer<ItemInfos>
{
    public int Compare(ItemInfos x, ItemInfos y)
    {
        int byUnlock = y.TechTreeActivated.CompareTo(x.TechTreeActivated);
        return byUnlock != 0 ? byUnlock : x.GetCost().CompareTo(y.GetCost());
    }
}
