using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// One entry of the creation menu's item grid: the item, how many are left to place, its tech-tree lock
/// and its "new" marker.
/// </summary>
public class ItemSelector : MonoBehaviour
{
    public GameObject TweenScaleObj;
    public ItemInfos ItemInfos;
    public UISprite Sprite;
    public UILabel CountLabel;
    public GameObject LockSprite;
    public GameObject NewMarker;
    public Inventory MyInventory;

    /// <summary>
    /// Shows the items owned less those placed, the lock while the tech tree has not unlocked it, and the
    /// marker when it is among the new items (the bump plays when animate is set).
    /// </summary>
    public void UpdateInventoryItem(Dictionary<ItemInfos, int> newItems, bool animate)
    {
        int owned = MyInventory != null ? MyInventory.GetCount(ItemInfos) : 0;
        CountLabel.text = (owned - ItemInfos.CurrentCount).ToString();
        LockSprite.SetActive(!ItemInfos.TechTreeActivated);
        bool isNew = newItems != null && newItems.ContainsKey(ItemInfos);
        NewMarker.SetActive(isNew);
        if (isNew && animate)
        {
            GenericTool.TweenScaleBump(NewMarker, Vector3.one);
        }
    }
}
