/*
 * Component for an item on a tile. It holds the item's ItemInfos, a count and its label, and
 * SetDepth is an empty hook that subclasses can override.
 */
using UnityEngine;

public class TileItem : MonoBehaviour {
    // Begin attributes
    public UILabel LabelCount;
    [HideInInspector]
    public ItemInfos ItemInfos;
    [HideInInspector]
    public int CountValue = 1;
    [System.NonSerialized]
    [HideInInspector]
    public bool TechTreeDisable;
    // End attributes

    public void SetItemInfos(ItemInfos itemInfos) {
        ItemInfos = itemInfos;
    }

    public virtual void SetDepth() { }

}
