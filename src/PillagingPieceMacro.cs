using UnityEngine;

/// <summary>
/// A pillage piece lying on a tile, which the player collects.
/// </summary>
public class PillagingPieceMacro : MonoBehaviour
{
    /// <summary>
    /// Set while the difficulty picker is open: no piece can be collected.
    /// </summary>
    public static bool LockCollecting;
}
