using UnityEngine;

/// <summary>
/// One pointer on the screen: whether it is down and where, in pixels.
/// </summary>
public class InputScreen
{
    public bool IsDown;
    public Vector2 Position;
}
