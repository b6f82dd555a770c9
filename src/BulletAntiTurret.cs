using UnityEngine;

/// <summary>
/// A Crok's cork: it flies to its turret and blocks it for CorkCooldown seconds.
/// </summary>
public class BulletAntiTurret : Projectile
{
    public int CorkCooldown;
    public Unit Target;
    public Vector3 InitialDirection;

    void Update()
    {
        if (Target.IsDead)
        {
            Destroy(gameObject);
        }
        else if (MoveTo(Target.Position))
        {
            ((Turret)Target).Cork(CorkCooldown);
            Destroy(gameObject);
        }
    }
}
