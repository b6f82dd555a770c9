using UnityEngine;

/// <summary>
/// An item placed on a tile. CountValue starts at 1, and TechTreeDisable is its item's tech-tree state.
/// </summary>
public class TileItem : MonoBehaviour {
    // Begin attributes
    public UILabel LabelCount;
    [HideInInspector]
    public ItemInfos ItemInfos;
    [HideInInspector]
    public int CountValue = 1;
    public bool TechTreeDisable
    {
        get { return !ItemInfos.TechTreeActivated; }
        set { ItemInfos.TechTreeActivated = !value; }
    }
    // End attributes

    public void SetItemInfos(ItemInfos itemInfos) {
        ItemInfos = itemInfos;
    }

    public virtual void SetDepth() { }

}
