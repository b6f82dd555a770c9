using UnityEngine;

/// <summary>
/// A unit's sprite in the batched sprite renderer: its tint.
/// </summary>
public class Sprite
{
    public Color color = Color.black;

    public void SetColor(Color newColor)
    {
        color = newColor;
    }
}
