/*
 * Base behaviour for a mercenary soldier: it reads its tuning from the MercenaryMonoBehavior on
 * its GameObject, scales life by bonuses, reshapes team stats and handles death with a limited
 * number of revives. InitializePosition or Initialize must run before SetTeamInformation, because
 * both assign the component that the stat code reads. InternalKill either starts a revive with 2.7
 * seconds of invulnerability or ends the unit for good. After final death, UpdateInternal only
 * plays the death or explosion animation, then removes the sprite and destroys the unit.
 * Subclasses supply GetInitialLife and may replace targeting and shooting.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;

public abstract class Mercenary : Soldier
{
    #region Fields
    protected MercenaryMonoBehavior m_mercenaryMonoBehavior;

    // used by linear when they are no more leader and must eject them (fall)
    public bool MercenaryEjection = false; 

    /// <summary>
    /// Counts up every frame; InternalKill resets it so the death and explosion timeouts in
    /// UpdateInternal run from the moment of final death.
    /// </summary>
    private float m_animationTimer;
    private bool m_hasDestination;
    /// <summary>
    /// Life after bonuses, kept for the health ratio in UpdateLifeColor and for refilling Life on
    /// revive.
    /// </summary>
    private int m_initialLife;
    private Color m_lifeColor;
    private float m_lifeColorTimer;
    /// <summary>
    /// Revives left, taken from GlobalsVariables.MercsReviveCount in Initialize and decremented in
    /// InternalKill.
    /// </summary>
    private int m_reviveCount;
    private float m_timeBetweenLifeColor;
    #endregion

    #region properties
    public override float Spacing
    {
        get
        {
            return 1;
        }
    }

    public override float Radius
    {
        get
        {
            return 1.0f;
        }
    }


    public override bool IsSpecialUnit
    {
        get
        {
            return true;
        }
    }
   
    protected string DeathSound
    {
        get
        {
            return "Fol_Merc_Death_Gen";
        }
    }

    public bool HasReviveCount
    {
        get
        {
            return m_reviveCount > 0;
        }
    }

    #endregion

    #region Public Api
    public override void Initialize()
    {
        // The component must be read before its Infos are used below.
        m_mercenaryMonoBehavior = GameObject.GetComponent<MercenaryMonoBehavior>();

        // create initial life
        TextureOverride = m_mercenaryMonoBehavior.Infos.TextureName;
        m_sortingOffset = m_mercenaryMonoBehavior.Infos.SortingOffset;
        // Life is base life times (boost + 1), and the doubled-life bonus adds one to the boost:
        // with base 200, a boost of 0.5 and the bonus, Life is 200 * 2.5 = 500.
        float factorHpBoost = GlobalsVariables.MercsHPBoost;
        if(ColorWarState.HasSupportBonus(ColorWarState.ColorWarBonusSupport.MercLifeDoubled)) {
            factorHpBoost += 1;
        }
        Life = (int)(GetInitialLife() * (factorHpBoost + 1));
                
        Debug.Log("Mercs life:" + GetInitialLife() + " : " + factorHpBoost +" : " + Life);
        m_initialLife = Life;
        m_reviveCount = GlobalsVariables.MercsReviveCount;
        
        base.Initialize();
    }

    public abstract int GetInitialLife();
    #endregion

   
    
    #region Overrides
    public override void InitializePosition(Vector3 position)
    {
        GameObject.transform.position = position; 
        Position = position;
        m_mercenaryMonoBehavior = GameObject.GetComponent<MercenaryMonoBehavior>();
        UnitSizeX = m_mercenaryMonoBehavior.Infos.UnitSizeX;
        UnitSizeY = m_mercenaryMonoBehavior.Infos.UnitSizeY;
        DrawingOffset = m_mercenaryMonoBehavior.Infos.DrawingOffset;
    }

    public override void SetTeamInformation(TeamInformation teamInfos)
    {
        // Relies on m_mercenaryMonoBehavior being assigned already. Range is scaled by
        // ShootRangePercentToAdd, so a team range of 10 and a factor of 1.5 give 15. The shoot
        // rate is replaced, and speed is raised by a flat amount.
        m_teamInformation = new TeamInformation(teamInfos);
        
        // bonus stats from infos
        m_teamInformation.ShootRange = teamInfos.ShootRange * m_mercenaryMonoBehavior.Infos.ShootRangePercentToAdd;
        m_teamInformation.ShootRate = m_mercenaryMonoBehavior.Infos.ShootRate;
        m_teamInformation.SoldierSpeed += m_mercenaryMonoBehavior.Infos.SoldierSpeedToAdd;

        base.SetTeamInformation(m_teamInformation);
    }

    public override bool SetDestination(ref Vector3 destination)
    {
        // Other squads' units are moved out of the way only when the base accepts the destination.
        bool doSetDestination = base.SetDestination(ref destination);

        if (doSetDestination)
        {
            // Checks the team-0 squads other than this mercenary's own.
            foreach (Squad squad in SoldiersManager.Instance.GetSquads(0))
            {
                if (squad == this.Squad)
                    continue;

                List<Unit> searchedUnit = new List<Unit>();
                foreach (Unit unit in squad.Units)
                {
                    float distance = Vector3.Distance(unit.Destination, this.Destination);
                    // Units whose destination lies within 1.5 of the mercenary's destination get
                    // displaced.
                    if (distance < 1.5f)
                    {
                        searchedUnit.Add(unit);
                    }
                }

                foreach (Unit unitWithSameDestination in searchedUnit)
                {
                    // Found good destination
                    Vector3 dirBetween2 = unitWithSameDestination.Destination;
                    float maxDist = float.MinValue;
                    // A squad of one unit has no pair, so that unit keeps its destination.
                    for (int i = 0; i < squad.Units.Count - 1; i++)
                    {
                        // Each candidate lies 2 units beyond unit i, on the line running from unit
                        // i+1 through unit i; the candidate farthest from the mercenary's
                        // destination is kept.
                        Vector3 dA = squad.Units[i].Destination - squad.Units[i + 1].Destination;
                        dA.Normalize();
                        Vector3 newDestination = squad.Units[i].Destination + dA * 2.0f;
                        Debug.DrawRay(newDestination, Vector3.up, Color.black, 3);
                        float newDist = Vector3.Distance(newDestination, this.Destination);
                        if (newDist > maxDist)
                        {
                            maxDist = newDist;
                            dirBetween2 = newDestination;
                        }
                    }
                    // With no candidate, the unit is sent again to its own current destination.
                    unitWithSameDestination.SetDestination(ref dirBetween2);
                }
            }
        }

        return doSetDestination;
    }

    public override bool UpdateInternal(bool stopMove)
    {
        m_animationTimer += Time.deltaTime;
        UpdateLifeColor();

        // Reviving plays animations but still falls through to normal movement and fighting below.
        if (m_animationState == Soldier.AnimationState.Reviving)
            UpdateAnimations();

        // After final death only the animation runs; the unit is destroyed once the timer passes
        // 0.6 s, or 2 s for the explosion.
        if (m_animationState == Soldier.AnimationState.Death)
        {
            UpdateAnimations();
            if (m_animationTimer > 0.6f)
            {
                DisappearAndDestroy();
            }
            return false;
        }

        if (m_animationState == Soldier.AnimationState.Explosion)
        {
            UpdateAnimations();
            if (m_animationTimer > 2f)
            {
                DisappearAndDestroy();
            }
            return false;
        }
    
        bool result = base.UpdateInternal(stopMove);
        
        return result;
    }

    public void DisappearAndDestroy()
    {
        // The sprite is removed from the shared batch before the unit is destroyed.
        SoldiersManager.Instance.SpriteBatchInfos.SpriteBatch.RemoveSprite(this.Sprite);
        Destroy();
    }

    private void UpdateLifeColor()
    {
        if(IsDead)  // avoid red life in revive anim
        {
            return;
        }
        // Ratio bands pick the flash. Above 0.75 there is no flash. Above 0.4 a 0.25 s flash plays
        // every 1 s, and above 0.1 a 0.15 s flash plays every 0.25 s. At 0.1 or below, the
        // defaults give a 0.15 s flash with no pause.
        float healthRatio = (float)Life / m_initialLife;
        
        float divisionCoef = 0.15f;
        float pauseBetweenFlashes = 0;

        if(healthRatio > 0.75f)
        {
            return;
        }
        else if(healthRatio > 0.4f)
        {
            divisionCoef = 0.25f;
            pauseBetweenFlashes = 1f;            
        }
        else if(healthRatio > 0.1f)
        {            
            divisionCoef = 0.15f;
            pauseBetweenFlashes = 0.25f;
        }
        
        m_timeBetweenLifeColor += Time.deltaTime;
        if(m_timeBetweenLifeColor < pauseBetweenFlashes)
            return;

        // m_timeBetweenLifeColor waits out the pause, then m_lifeColorTimer drives one half sine
        // wave over divisionCoef seconds.
        m_lifeColorTimer += Time.deltaTime;
                       
        float value = (Mathf.Sin(m_lifeColorTimer * Mathf.PI/divisionCoef) * 2 - 1) * 0.5f;
        m_lifeColor = new Color(value, value, value, Sprite.color.a);
        Sprite.SetColor(m_lifeColor);
        
        // Ending a flash resets both timers and sets the sprite colour to black, so the next pause
        // starts.
        if(m_lifeColorTimer > divisionCoef)
        {
            m_lifeColorTimer = 0;
            m_timeBetweenLifeColor = 0;
            
            Sprite.SetColor(Color.black);
        }
    }

    public override void Shoot()
    {
        if (IsDead)
            return;

        // Without a focusable target nothing is fired, but ShootTimer is still reset at the end,
        // so the next attempt waits a full shoot rate.
        if (Target != null && Target.Focusable)
        {
            // Aims in the horizontal plane; distance is the flat distance to the hit position.
            Vector3 dir = Target.GetHitPosition() - this.Position;
            dir.y = 0;
            float distance = dir.magnitude;
            dir.Normalize();
            LookAt(dir, false);

            Vector3 pos = this.Position;
            // Shots leave from a fixed height of 1.5.
            pos.y = 1.5f;

            float shootAngularSpeed = UnityEngine.Random.Range(40.0f, 80.0f);

            // -1 is passed when the squad has no macro item.
            int tileIndex = -1;
            if (this.Squad.MacroItemInformations != null)
            {
                tileIndex = this.Squad.MacroItemInformations.MacroTileIndex;
            }

            ShootManager.Instance.AddShoot(pos, this.Team, Target, this.TeamInformation.ShootDamage,
                                           this.TeamInformation.ShootAreaDamage, distance, dir,
                                           shootAngularSpeed, tileIndex, 2, m_mercenaryMonoBehavior.Infos.ShootName);

            // Zero makes the target search run again on the next check.
            TimeNextTargetCheck = 0;
        }

        ShootTimer = this.TeamInformation.ShootRate;
    }

    /// <summary>
    /// Adds only the death animation without touching life or state; skipped during an ejection.
    /// </summary>
    public void SimulateDeath()
    {
        if(!MercenaryEjection)
            Animations.Add(new UnitMercenaryDeathAnimation("death", false, false));
    }

    public virtual void ReviveCallBack()
    {
        // Called when the revive finishes; clears the animation state and refills Life to the
        // boosted initial value.
        m_animationState = AnimationState.None;            

        this.Life = m_initialLife;
    }


    /// <summary>
    /// Keeps the unit invulnerable for the given seconds, then clears IsDead; InternalKill runs it
    /// on CommonLoader's coroutine runner.
    /// </summary>
    private IEnumerator SetInvincibility(float durability)
    {
        this.Invulnerable = true;
        yield return new WaitForSeconds(durability);
        this.Invulnerable = false;
        this.IsDead = false;
    }
    #endregion
    #region Protected Api  

    protected override void InternalKill()
    {
        AudioController.Play(DeathSound);

        // A remaining revive is spent: the revive animation plays, the unit is invulnerable for
        // 2.7 s and the ejection flag is reset.
        if (m_reviveCount > 0)
        {
            m_reviveCount--;
            Animations.Add(new UnitMercenaryDeathAnimation("death", true, MercenaryEjection));


            AudioController.Play("Fol_Merc_Reborn_Gen");

            CommonLoader.Instance.StartCoroutine(this.SetInvincibility(2.7f));
            m_animationState = AnimationState.Reviving;
            MercenaryEjection = false;
        }
        else
        {
            // Final death updates counters and analytics, frees the squad's special unit slot and
            // starts the timed death state.
            ClassicGameplay.Instance.MercenaryLost++;
            Analytics.Instance.MercenaryDeath(MercenariesManager.MercenarySelected, LevelAttack.CurrentMapToAttackSelected, CommonLoader.Instance.DifficultyIndex,
                                                              (int)GameHistoriesManager.Instance.GetCurentHistory().GetProgression(), "Soldier");

            ScoringLevel.LocalCurrentSolidier--;
            GameObject.Find("DropConfig").GetComponent<DropConfig>().DropBoostOnTank = 0;

            // free from squad
            Squad.SpecialUnit = null;
            GameHistoriesManager.Instance.AddMercenaryDeath();

            m_animationState = AnimationState.Death;
            m_animationTimer = 0;

            // An ejected mercenary keeps its current animations and gets no blast or death
            // animation here.
            if (MercenaryEjection)
                return;

            Animations.Clear();

            // With the death-blast bonus, the explosion state uses the 2 s timeout in
            // UpdateInternal instead of 0.6 s.
            if(ColorWarState.HasSupportBonus(ColorWarState.ColorWarBonusSupport.MercenaryDeathBlast)) {
                CommonLoader.Instance.StartCoroutine(ColorWarMercenaryDeathFlash());
                Animations.Add(new UnitMercenaryExplosionAnimation("explosion"));
                m_animationState = AnimationState.Explosion;
            } else {
				Animations.Add(new UnitMercenaryDeathAnimation("death", false, false));
            }            
        }
    }

    private IEnumerator ColorWarMercenaryDeathFlash()
    {
        // The feedback appears 1.7 s after death, and enemies are hit 1 s later while
        // AlphaSoldiers fades them.
        yield return new WaitForSeconds(1f);
        yield return new WaitForSeconds(0.7f);
        GameObject bonus = GameObjectExtension.Instantiate("Feedbacks/ColorWarBonusMercExplosion", Vector3.zero, Quaternion.identity);
        bonus.transform.FindChild("ColoredArea").GetComponent<UITexture>().color = GameTools.PlayerColor;
        GenericTool.SetParentNGUI(bonus, UI.Instance.CameraUI.gameObject); // NGUI now
        // Projects a point 1 above the mercenary through the main camera's viewport into the UI
        // camera, so the effect appears over the mercenary.
        Vector3 viewportPos = Camera.main.WorldToViewportPoint(Position + new Vector3(0, 1, 0));
        bonus.transform.position = UI.Instance.CameraUI.ViewportToWorldPoint(viewportPos);
        GenericTool.SetZLocal(bonus.transform, 0);        
        CommonLoader.Instance.StartCoroutine(AlphaSoldiers());
        yield return new WaitForSeconds(1f);

        // kill em all
        foreach (Squad squad in SoldiersManager.Instance.GetSquadEnemies())
        {
            Vector3 viewportPos2 = Camera.main.WorldToViewportPoint(squad.CenterOfMass);
            // Affects enemy squads whose centre is on screen or up to 0.2 of the viewport past an
            // edge. Bosses take 1000 damage, and other squads are flagged to die without shooting.
            if (viewportPos2.x > -0.2f && viewportPos2.x < 1.2f && viewportPos2.y < 1.2f && viewportPos2.y > -0.2f)
            {
                if (squad.FirstUnit is BossGeneric)
                {
                    squad.FirstUnit.Hit(1000);
                }
                else
                {

                    squad.DisableShoot = true;
                    squad.KillSquad = true;
                }
            }
        }
        ClassicGameplay.Instance.SetMedalsAndPrisonners(false);
    }

    private IEnumerator AlphaSoldiers()
    {
        // Fades visible enemy sprites and flags from opaque to transparent over 2 s; for example,
        // after 0.5 s the alpha is 1.5 / 2 = 0.75. The sprite colour is also set to black.
        float duration = 2f;
        float timer = duration;
        while (timer > 0)
        {
            timer -= Time.deltaTime;
            float ratio = Mathf.Clamp01(timer / duration);
            foreach (Squad squad in SoldiersManager.Instance.GetSquadEnemies())
            {
                Vector3 screenPosition = Camera.main.WorldToViewportPoint(squad.CenterOfMass);
                if (screenPosition.x > -0.2f && screenPosition.x < 1.2f && screenPosition.y < 1.2f && screenPosition.y > -0.2f)
                {
                    foreach (Unit unit in squad.Units)
                    {
                        if (unit is Soldier)
                        {
                            Soldier soldier = (Soldier)unit;
                            Sprite sprite = soldier.Sprite;

                            sprite.SetColor(new Color(0f, 0f, 0f, ratio));
                            
                            if (unit.Flag != null)
                            {
                                exSprite flagSprite = unit.Flag.GetComponent<exSprite>();
                                flagSprite.color = new Color(flagSprite.color.r, flagSprite.color.g, flagSprite.color.b, ratio);
                            }
                        }
                    }
                }
            }
            yield return new WaitForEndOfFrame();
        }
    }

    private void UIDeath()
    {
        AudioController.Play("Gui_Merc_Death_SFX");        
        // Shows a pop-up 10 above the mercenary and hands that world point and a 2.5 sideways
        // offset to its WorldToUI component.
        GameObject pop = GameObjectExtension.Instantiate("Mercenaries/UIOutMercenary", Vector3.zero, Quaternion.identity);
        GenericTool.SetParentNGUI(pop, UI.Instance.CameraUI.gameObject); // NGUI now
        Vector3 pos = Camera.main.WorldToViewportPoint(Position + new Vector3(0, 10 , 0));
        pop.transform.position = UI.Instance.CameraUI.ViewportToWorldPoint(pos);
        GenericTool.SetZLocal(pop.transform, 0);
        pop.GetComponent<WorldToUI>().WorldPosition = Position + new Vector3(0, 10, 0);
        pop.GetComponent<WorldToUI>().Offset = new Vector3(2.5f, 0, 0);
    }

    /// <summary>
    /// Compares squared distances, so range is squared too. Flying and unfocusable units are
    /// skipped, and null is returned when none is within range.
    /// </summary>
    protected Unit FindClosestUnit(Vector3 position, List<Squad> squads, float range)
    {
        float minDistance = float.MaxValue;
        Unit closestUnit = null;

        foreach (Squad squad in squads)
        {
            foreach (Unit unit in squad.Units)
            {
                if (unit is FlyingUnit)
                    continue;

                if (!unit.Focusable)
                    continue;

                float sqrDistance = Vector3.SqrMagnitude(unit.Position - position);

                if (sqrDistance > range * range)
                    continue;

                if (sqrDistance < minDistance)
                {
                    minDistance = sqrDistance;
                    closestUnit = unit;
                }
            }
        }

        return closestUnit;
    }

    protected void SetOutOfSquad()
    {
        // A mercenary alone in its squad stays put. Otherwise it moves into a new team-0 squad of
        // its own that cannot be selected, and the old squad loses its special unit.
        if (this.Squad.Count > 1)
        {
            this.Squad.Remove(this);
            this.Squad.SpecialUnit = null;
            Squad squad = new Squad(0);
            squad.TeamInformation = TeamInformations.Instance.GetInformation(0, 1);
            squad.SpecialUnit = this;
            squad.Add(this);
            squad.DisableSelection = true;
            SoldiersManager.Instance.AddSquad(squad);
        }
    }
    #endregion
}
