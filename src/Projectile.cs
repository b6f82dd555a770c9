using UnityEngine;

/// <summary>
/// Something thrown across the battlefield at a unit.
/// </summary>
public abstract class Projectile : MonoBehaviour
{
    public float Speed = 20f;

    /// <summary>
    /// Moves one frame toward the position; true once there.
    /// </summary>
    protected bool MoveTo(Vector3 position)
    {
        transform.position = Vector3.MoveTowards(transform.position, position, Speed * Time.deltaTime);
        return transform.position == position;
    }
}
