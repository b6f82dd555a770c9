using UnityEngine;

/// <summary>
/// An item dropped from the menu onto the map (prefab Macro3/Macro_Item).
/// </summary>
public class MacroDropableItem : TileItem
{
    /// <summary>
    /// Stands under the pointer, shifted by offset, on the UI camera's plane.
    /// </summary>
    public void SetPosition(Vector2 offset)
    {
        Vector3 position = GameObject.Find("CameraUI").GetComponent<Camera>().ScreenPointToRay(InputsManager.Instance.InputScreen0.Position + offset).origin;
        transform.position = new Vector3(position.x, position.y, 0f);
    }

    /// <summary>
    /// Ends the drop: on a tile that takes it and an area that can afford it, the item stands on the tile
    /// and counts as placed; otherwise it is dropped.
    /// </summary>
    public void SetDrag(TileMacro target)
    {
        if (target == null || !target.CanAddItem(this))
        {
            Destroy(gameObject);
            return;
        }
        AreaBehavior area = target.GetArea();
        area.UpdateCost(ItemInfos.GetCost());
        if (!area.IsCostValid())
        {
            Destroy(gameObject);
            area.UpdateCost();
            return;
        }
        gameObject.SetParentNGUI(target.gameObject);
        transform.localPosition = Vector3.zero;
        ItemInfos.CurrentCount++;
        area.UpdateCost();
    }
}
