/*
 * Implements a mercenary that shoots a special bullet at turrets and fires normally at close
 * enemies. Each turret it hits gets its own cooldown in m_shootTimers. That cooldown is counted
 * down in UpdateInternal and removed when the turret dies. FindTarget picks the first turret in
 * the special range that is off cooldown, otherwise the closest enemy in half the shoot range.
 * Shoot then chooses the weapon from the target's type.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class MercenaryCrokInfos : MercenaryBehaviorInfos
{
    public int Life = 200;
    /// <summary>
    /// Passed to each anti-turret bullet.
    /// </summary>
    public int CorkCooldown = 5;
    /// <summary>
    /// Seconds before the same turret can be shot again.
    /// </summary>
    public int ShootCooldown = 10;
}

public class MercenaryCrok : Mercenary
{
    public MercenaryCrokInfos Infos;
    /// <summary>
    /// Cooldown left per turret; an entry is added on the first shot at that turret.
    /// </summary>
    private Dictionary<Turret, float> m_shootTimers = new Dictionary<Turret, float>();

    public override int GetInitialLife()
	{
	    return Infos.Life;
	}

	public override bool UpdateInternal(bool stopMove)
	{
        // Iterates over a copy of the keys because values are written inside the loop; timers stop
        // once they reach zero or slightly below.
        List<Turret> turrets = new List<Turret>(m_shootTimers.Keys);
        foreach (Turret turret in turrets)
        {
            if (m_shootTimers[turret] > 0)
                m_shootTimers[turret] -= Time.deltaTime;
        }

		return base.UpdateInternal(stopMove);
    }

    public override void FindTarget(List<Squad> squadsInRange)
    {
        Soldier.s_unitsToShoot.Clear();

        foreach (Squad squad in SoldiersManager.Instance.GetSquadEnemies())
            Soldier.s_unitsToShoot.AddRange(squad.Units.ToArray());

        // update close to fight target
        this.Target = null;
        Vector3 dirToFight = Vector3.zero;
        Vector3 forward;
        float minDistance = float.MaxValue;
        for (int i = 0; i < Soldier.s_unitsToShoot.Count; i++)
        {
            Unit fUnit = Soldier.s_unitsToShoot[i];

            if (fUnit == null)
                continue;

            if ((!fUnit.IsLeader && fUnit.Life <= 0) || fUnit is HeliPigment)
            {
                continue;
            }

            forward = fUnit.Position - this.Position;
            forward.y = 0;
            float sqrDistance = forward.sqrMagnitude;

            float range = this.TeamInformation.ShootRange;

            // first : search turret in range
            if (IsTurret(fUnit)) 
            {
                if (sqrDistance < range * Infos.RangeModifierSpecialWeapon * (range * Infos.RangeModifierSpecialWeapon))
                {
                    // A turret still on cooldown is skipped entirely, including as a normal-weapon
                    // target.
                    if (m_shootTimers.ContainsKey((Turret)fUnit) && m_shootTimers[(Turret)fUnit] > 0)
                        continue;
                    
                    minDistance = sqrDistance;
                    dirToFight = forward;
                    this.Target = fUnit;
                    break;
                }
            }
            // second : search closest unit for normal weapon
            if (sqrDistance < range/2 * (range/2))
            {
                // Normal shots use half the shoot range: with range 10, only enemies within 5
                // (squared distance 25) qualify.
                if (sqrDistance < minDistance)
                {
                    minDistance = sqrDistance;
                    dirToFight = forward;
                    this.Target = fUnit;
                }
            }
        }

        TimeNextTargetCheck = Time.time + 0.1f;

        if (Target != null)
        {
            Ray shootingRay = new Ray(this.Position, dirToFight);
            if (Physics.Raycast(shootingRay, Mathf.Sqrt(minDistance), 1 << LayerMask.NameToLayer("Not Walkable")))
            {
                this.Target = null;
                TimeNextTargetCheck = Time.time + 0.3f;
            }
        }
    }

    bool IsTurret(Unit enemy)
    {
        if (enemy is Turret)
            return true;
        return false;
    }

    public override void Shoot()
    {
        if (Target == null || IsDead)
            return;

        if (!IsTurret(Target))
        {
            base.Shoot();
            ShootTimer = this.TeamInformation.ShootRate;
            AudioController.Play("Fight_Merc_Antitank_Shoot_Rnd");
        }
        else
        {
            Turret turret = Target as Turret;
            if (m_shootTimers.ContainsKey(turret) && m_shootTimers[turret] > 0)
                return;

            AudioController.Play("Fight_Merc_CrocTourelles_Shoot");

            Vector3 dir;
            dir = Target.Position - this.Position;
            dir.Normalize();
            if (m_waypoints == null)
                LookAt(dir, false);
            LookDirection.Normalize();

            // The bullet starts 2 units ahead in the facing direction and is drawn at double
            // scale.
            GameObject go = GameObjectExtension.Instantiate("Soldiers/BulletAntiTurret", this.Position + LookDirection * 2, Quaternion.identity);
            BulletAntiTurret bullet = go.GetComponent<BulletAntiTurret>();
            bullet.transform.localScale *= 2;
            bullet.CorkCooldown = Infos.CorkCooldown;
            bullet.Target = this.Target;
            bullet.InitialDirection = LookDirection;
            
            bool firstShot = !m_shootTimers.ContainsKey(turret);
            // Each shot restarts that turret's cooldown.
            m_shootTimers[turret] = Infos.ShootCooldown;
            // The handler is added on the first shot at this turret; it removes its timer on death.
            if (firstShot)
            {
                turret.OnDeath += (t) =>
                {
                    m_shootTimers.Remove(t);
                };
            }
        }

        Target = null;
        TimeNextTargetCheck = 0;
    }
}
