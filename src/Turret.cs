using System;
using UnityEngine;

/// <summary>
/// A defence turret; a cork blocks it for a while.
/// </summary>
public class Turret : Unit
{
    public event Action<Turret> OnDeath;

    public float CorkedUntil;

    public bool IsCorked
    {
        get { return Time.time < CorkedUntil; }
    }

    public void Cork(int cooldown)
    {
        CorkedUntil = Time.time + cooldown;
    }

    protected override void InternalKill()
    {
        if (OnDeath != null)
        {
            OnDeath(this);
        }
        base.InternalKill();
    }
}
