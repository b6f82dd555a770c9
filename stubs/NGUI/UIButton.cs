// Stand-in for NGUI's UIButton: a button whose collider takes clicks while it is enabled, and whose
// target widget shows the default or the disabled colour.
using UnityEngine;

public class UIButton : UIButtonColor
{
    public bool isEnabled
    {
        get
        {
            Collider buttonCollider = collider;
            return enabled && (buttonCollider == null || buttonCollider.enabled);
        }
        set
        {
            Collider buttonCollider = collider;
            if (buttonCollider != null)
            {
                buttonCollider.enabled = value;
            }
            UpdateColor(value, false);
        }
    }

    public void UpdateColor(bool shouldBeEnabled, bool immediate)
    {
        UIWidget widget = TargetWidget;
        if (widget != null)
        {
            widget.color = shouldBeEnabled ? defaultColor : disabledColor;
        }
    }
}
