using UnityEngine;

/// <summary>
/// The draggable part of a menu entry; asked to, it refreshes the entry's scroll state on the next frame.
/// </summary>
public class CustomDraggableItem : MonoBehaviour
{
    public bool Refresh;

    void Update()
    {
        if (!Refresh)
        {
            return;
        }
        Refresh = false;
        ICustomDraggable draggable = GetComponent(typeof(ICustomDraggable)) as ICustomDraggable;
        if (draggable != null)
        {
            draggable.NeedUpdate();
        }
    }
}
