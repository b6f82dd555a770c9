using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// A unit that walks to its destination, picks targets among the enemy squads and shoots them, with its
/// batched sprite and its running animations. CommonLoader steps it each frame through UpdateInternal.
/// </summary>
public abstract class Soldier : Unit
{
    public enum AnimationState
    {
        None,
        Reviving,
        Death,
        Explosion
    }

    protected static List<Unit> s_unitsToShoot = new List<Unit>();

    public List<UnitAnimationBase> Animations = new List<UnitAnimationBase>();
    public Vector3 LookDirection = Vector3.forward;
    public Sprite Sprite = new Sprite();
    public string TextureOverride;
    public float ShootTimer;
    public float TimeNextTargetCheck;
    public Unit Target;

    protected AnimationState m_animationState;
    protected int m_sortingOffset;
    protected List<Vector3> m_waypoints;

    public virtual float Spacing
    {
        get { return 1f; }
    }

    public virtual float Radius
    {
        get { return 0.5f; }
    }

    public virtual bool IsSpecialUnit
    {
        get { return false; }
    }

    /// <summary>
    /// Its life is now its initial life, and its sprite joins the batch.
    /// </summary>
    public virtual void Initialize()
    {
        InitialLife = Life;
        SoldiersManager.Instance.SpriteBatchInfos.SpriteBatch.AddSprite(Sprite);
    }

    public virtual void InitializePosition(Vector3 position)
    {
        Position = position;
    }

    public virtual void SetTeamInformation(TeamInformation teamInformation)
    {
        m_teamInformation = teamInformation;
    }

    public override bool SetDestination(ref Vector3 destination)
    {
        base.SetDestination(ref destination);
        m_waypoints = new List<Vector3> { destination };
        return true;
    }

    /// <summary>
    /// One frame: the animations (those of a death or a revival are stepped by the mercenary), the walk
    /// (unless stopMove), the target check when due and a shot when the rate allows. Returns whether it
    /// still walks.
    /// </summary>
    public virtual bool UpdateInternal(bool stopMove)
    {
        if (m_animationState == AnimationState.None)
        {
            UpdateAnimations();
        }
        if (IsDead)
        {
            return false;
        }
        if (!stopMove && m_waypoints != null)
        {
            Position = Vector3.MoveTowards(Position, Destination, TeamInformation.SoldierSpeed * Time.deltaTime);
            GameObject.transform.position = Position;
            if (Position == Destination)
            {
                m_waypoints = null;
            }
        }
        if (Time.time >= TimeNextTargetCheck)
        {
            FindTarget(SoldiersManager.Instance.GetSquadEnemies().ToList());
        }
        ShootTimer -= Time.deltaTime;
        if (ShootTimer <= 0f && Target != null && !Squad.DisableShoot)
        {
            Shoot();
        }
        return m_waypoints != null;
    }

    public abstract void FindTarget(List<Squad> squadsInRange);

    public abstract void Shoot();

    public void LookAt(Vector3 direction, bool immediate)
    {
        LookDirection = direction;
    }

    protected void UpdateAnimations()
    {
        foreach (UnitAnimationBase animation in Animations.ToArray())
        {
            if (animation.Step(this, Time.deltaTime))
            {
                Animations.Remove(animation);
            }
        }
    }
}
