using UnityEngine;

/// <summary>
/// A request to play a part animation: the category and animation names, the object (or its child
/// ChildrenName, the object itself when empty) and how to play it. Unit, when set, orients the
/// animation along its direction.
/// </summary>
public class ObjectAnimationDescriptor
{
    public string Category;
    public GameObject GameObject;
    public string ChildrenName;
    public string Animation;
    public float Speed = 1f;
    public float Delay;
    public float Amplitude = 1f;
    public Unit Unit;
}
