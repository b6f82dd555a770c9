/*
 * Implements a mercenary that fights turtles with a timed bomb and everything else with the base
 * shot. FindTarget prefers a turtle within the special-weapon range and otherwise takes the
 * closest enemy in shoot range. It drops the target when a wall blocks the line. Shoot then either
 * fires normally or, once the bomb cooldown allows, spawns a bomb. The bomb is thrown at the
 * turtle squad's first opened line after LoadingBombTimer seconds.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;


[System.Serializable]
public class MercenaryBoomerInfos : MercenaryBehaviorInfos
{
    /// <summary>
    /// Base life before the boosts applied in Mercenary.Initialize.
    /// </summary>
    public int Life = 200;
    public int BombDamage = 11;
    /// <summary>
    /// Seconds between bombs, counted down only while Shoot is called with a target.
    /// </summary>
    public float BombCoolDown = 4;
    /// <summary>
    /// Delay between spawning the bomb and throwing it.
    /// </summary>
    public float LoadingBombTimer = 0.2f;
}

public class MercenaryBoomer : Mercenary
{
    #region Fields
    public MercenaryBoomerInfos Infos;

    private float m_lastBomb = 0;
    BoomerBomb m_bomb;
    private float _boomerShootTimer = 0.0f;

    #endregion
    #region Overrides

    public override void Initialize()
    {
        base.Initialize();        
    }

    public override int GetInitialLife()
    {
        return Infos.Life;
    }

    public override void FindTarget(List<Squad> squadsInRange)
    {
        // The shared static list is refilled with every enemy unit on each search.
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

            // Dead units are skipped unless they lead their squad; HeliPigment units are never
            // targeted.
            if ((!fUnit.IsLeader && fUnit.Life <= 0) || fUnit is HeliPigment)
            {
                continue;
            }

            forward = fUnit.Position - this.Position;
            forward.y = 0;
            float sqrDistance = forward.sqrMagnitude;

            float range = this.TeamInformation.ShootRange;

            // first : search turtle in range
            if (IsTurtle(fUnit))
            {
                // A turtle inside the scaled range ends the search at once; a turtle outside it
                // can still be chosen below as the closest normal target.
                if (sqrDistance < range * Infos.RangeModifierSpecialWeapon * (range * Infos.RangeModifierSpecialWeapon))
                {
                    minDistance = sqrDistance;
                    dirToFight = forward;
                    this.Target = fUnit;
                    break;
                }
            }
            //  NORMAL WEAPON
            if (sqrDistance < range * range)
            {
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
            // A wall on the Not Walkable layer between them clears the target and delays the next
            // search to 0.3 s instead of 0.1 s.
            if (Physics.Raycast(shootingRay, Mathf.Sqrt(minDistance), 1 << LayerMask.NameToLayer("Not Walkable")))
            {
                this.Target = null;
                TimeNextTargetCheck = Time.time + 0.3f;
            }
        }
    }

    public override void Shoot()
    {
        if (Target == null || IsDead)
            return;

        Turtle turtle = Target as Turtle;

        _boomerShootTimer -= Time.deltaTime;

        if (turtle == null)
        {
            base.Shoot();
            ShootTimer = this.TeamInformation.ShootRate;
        }
        else
        {
            Turtle firstLine = turtle.TurtleSquad.GetFirstLineOpened();
            // No bomb is thrown while on cooldown or when the turtle squad has no opened line, and
            // the target is kept in that case.
            if (_boomerShootTimer > 0.0f || firstLine == null)
                return;

            _boomerShootTimer = Infos.BombCoolDown;
              
            AudioController.Play("Fight_Merc_AntiTurtle_Load");

            PlayShootAnimation();
            Vector3 dir;
            dir = Target.Position - this.Position;
            dir.Normalize();
            if (m_waypoints == null)
                LookAt(dir, false);

            LookDirection.Normalize();

            // The bomb is thrown from a coroutine, so the load delay does not block this frame.
            CommonLoader.Instance.StartCoroutine(SpwanAndThrowBomb(firstLine));
        }

        // Clearing the target forces a new search on the next check.
        Target = null;
        TimeNextTargetCheck = 0;
    }

    public override bool UpdateInternal(bool stopMove)
    {       
        return base.UpdateInternal(stopMove);
    }

    #endregion

    #region Logic
    private void ThrowBomb(Turtle weakTarget)
    {      
        // Spawns a bomb if none is held, then releases it so the next throw starts fresh.
        if (m_bomb == null)
            SpawnBomb();

        m_bomb.Throw(weakTarget);
        m_bomb = null;
        ShootTimer = this.TeamInformation.ShootRate;
        AudioController.Play("Fight_Merc_AntiTurtle_Shoot");
    }

    private void SpawnBomb()
    {
        AudioController.Play("Fight_Merc_AntiTurtle_Load");

        GameObject go = GameObjectExtension.Instantiate("Soldiers/BoomerBomb", this.Position, Quaternion.identity);

        BoomerBomb bullet = go.GetComponent<BoomerBomb>();
        bullet.transform.position = this.Position;
        bullet.DamageStrenght = Infos.BombDamage;
        bullet.Owner = this;

        m_bomb = bullet;
    }

    private IEnumerator SpwanAndThrowBomb(Turtle weakTarget)
    {
        SpawnBomb();

        yield return new WaitForSeconds(this.Infos.LoadingBombTimer);

        ThrowBomb(weakTarget);
    }

    bool IsTurtle(Unit enemy)
    {
        if (enemy is Turtle)
            return true;
        return false;
    }
    
    void PlayShootAnimation()
    {
        UnitBumpXAnimation bumping = new UnitBumpXAnimation("BumpShoot", 0.2f);
        bumping.Initialise(this);
        this.Animations.Add(bumping);
    }

    #endregion
}
