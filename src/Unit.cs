using UnityEngine;

/// <summary>
/// A unit on the battlefield: where it stands and where it wants to go.
/// </summary>
public class Unit
{
    public Vector3 Position;
    public Vector3 WantedDestination;
}
