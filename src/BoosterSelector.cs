/*
 * Hides or shows a draggable booster entry by setting the alpha of every sprite and label on it
 * and its active children; the scroll and border callbacks do nothing.
 */
using UnityEngine;

public class BoosterSelector :  MonoBehaviour, ICustomDraggable
{

    public void OutOfPanelAction()
    {
        foreach (UISprite sprite in this.GetComponentsInChildren<UISprite>())
        {
            sprite.alpha = 0.0f;
        }

        foreach (UILabel label in this.GetComponentsInChildren<UILabel>())
        {
            label.alpha = 0.0f;
        }
    }

    /// <summary>
    /// Sets alpha to exactly 1, not to any earlier value.
    /// </summary>
    public void InPanelAction()
    {
        foreach (UISprite sprite in this.GetComponentsInChildren<UISprite>())
        {
            sprite.alpha = 1.0f;
        }

        foreach (UILabel label in this.GetComponentsInChildren<UILabel>())
        {
            label.alpha = 1.0f;
        }
    }

    public void OnVerticalScroll()
    {
    }

    public void OnHorizontalScroll()
    {
    }

    public void InBorder(float borderRatio)
    {
    }

    public void NeedUpdate() { }
}
