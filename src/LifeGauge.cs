/*
 * Shows a top gauge for one unit's health together with a four-minute countdown, through one
 * static instance. SetUnitToDisplay reveals the widgets, colors the timer, builds a name for boss
 * units, slides the gauge in and starts the countdown coroutine. Update then scales the foreground
 * by the remaining life fraction each frame. The countdown only refreshes while gameplay is
 * Playing, and it quits when a newer call replaces it. When it reaches zero and movement input is
 * allowed, TimerExplode spawns an explosion effect at screen centre, fades on-screen squads, kills
 * or damages them, and ends the game.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Display a top life gauge to follow a given unit
/// </summary>
public class LifeGauge : MonoBehaviour 
{
    /// <summary>
    /// Set in Awake and cleared in OnDestroy, so it is null once the gauge is destroyed.
    /// </summary>
    public static LifeGauge Instance;
    public GameObject VisualRoot;
    public UISprite ForeGround;
    public UISprite Background;
    public UILabel Label;

    public UILabel LabelTimer;
    public UISprite BackgroundTimer;

    private float m_timeStart;
    /// <summary>
    /// Generation counter: each SetUnitToDisplay increments it, and a running countdown exits as
    /// soon as its captured value no longer matches.
    /// </summary>
    private int m_countdown;
    private Unit m_unit;

    private void Awake()
    {
        m_unit = null;
        Instance = this;
    }

    private void OnDestroy()
    {
        Instance = null;
    }

    /// <summary>
    /// Sets the unit to display.
    /// </summary>
    /// <param name="unit">Unit.</param>
    public void SetUnitToDisplay( Unit unit )
    {
        // The countdown is measured from this moment, so calling this again restarts the four
        // minutes, and the new coroutine ends any earlier one.
        m_timeStart = Time.time;
        // The pre-increment hands the coroutine the new generation value.
        NetworkWrapper.Instance.StartCoroutine(UpdateCount(++m_countdown));
        m_unit = unit;
        ForeGround.gameObject.SetActive( true );
        Background.gameObject.SetActive( true );
        Label.gameObject.SetActive( true );

        LabelTimer.gameObject.SetActive(true);

        BackgroundTimer.gameObject.SetActive(true);

        VisualRoot.SetActive( true );

        // The timer background takes the attacked player's color when there is one, otherwise the
        // generic enemy color.
        if (LevelAttack.PlayerToAttack != null)
        {
            BackgroundTimer.color = LevelAttack.PlayerToAttack.Color;
        }
        else
        {
            BackgroundTimer.color = GameTools.EnemyColor;
        }
        
        // Only boss units get name text; for other units the label keeps its current text.
        var boss = unit as BossGeneric;
        if (boss != null)
        {
            // Counts the upgraded cannon slots among the three checked, giving a value from 0 to
            // 3.
            var upgradeCount = 0;

            if (boss.BossMonoBehavior.UpgradeCannon0 != Pod.UpgradeId.None)
            {
                upgradeCount += 1;
            }

            if (boss.BossMonoBehavior.UpgradeCannon1 != Pod.UpgradeId.None)
            {
                upgradeCount += 1;
            }

            if (boss.BossMonoBehavior.UpgradeLongCannon != Pod.UpgradeId.None)
            {
                upgradeCount += 1;
            }
            // Missing parts stay empty strings and are still passed through translation.
            var Legs = string.Empty;
            var Cannon0 = string.Empty;
            var Cannon1 = string.Empty;
            var LongCannon = string.Empty;
            if (boss.BossMonoBehavior.Legs != null)
            {
                Legs = boss.BossMonoBehavior.Legs.Name;
            }
            if (boss.BossMonoBehavior.Cannons[0] != null)
            {
                Cannon0 = boss.BossMonoBehavior.Cannons[0].Name;
            }
            if (boss.BossMonoBehavior.Cannons[1] != null)
            {
                Cannon1 = boss.BossMonoBehavior.Cannons[1].Name;
            }
            if (boss.BossMonoBehavior.LongCannon != null)
            {
                LongCannon = boss.BossMonoBehavior.LongCannon.Name;

            }
            // Name_Boss is already a translation and is translated a second time in the format
            // call.
            var Name_Boss = TranslationBase.Instance.GetTranslationFor("Boss_name_4");
            // Argument order differs from placeholder order. The output is legs, boss name, long
            // cannon, then "-cannon0cannon1-", then the Boss_initiale_6 text followed by the
            // upgrade count.
            this.Label.text = string.Format("{0} {5} {1} -{2}{3}- {6}{4}",
                TranslationBase.Instance.GetTranslationFor(Legs),
                TranslationBase.Instance.GetTranslationFor(LongCannon),
                TranslationBase.Instance.GetTranslationFor(Cannon0),
                TranslationBase.Instance.GetTranslationFor(Cannon1),
                upgradeCount,
                TranslationBase.Instance.GetTranslationFor(Name_Boss),
                TranslationBase.Instance.GetTranslationFor("Boss_initiale_6"));
        }

        //Put the onject out of screen
        Vector3 labelPos = transform.localPosition;
        transform.localPosition = labelPos + new Vector3(0f, 200f, 0f);
        // Starts 200 units above its resting place and tweens back down over 0.2 s.
        TweenPosition.Begin(gameObject, 0.2f, labelPos);
    }

    private IEnumerator UpdateCount(int countdown)
    {
        // Disabling the component ends this loop and drops straight into the explosion path below.
        while (enabled)
        {
            // Only the display pauses here. The remaining time is computed from m_timeStart, so
            // time spent outside Playing is still counted.
            while (ClassicGameplay.Instance != null && ClassicGameplay.Instance.State != ClassicGameplay.GameState.Playing)
            {
                yield return new WaitForSeconds(0.1f);
            }

            // Exits without any explosion if gameplay is gone or a newer countdown has started.
            if (ClassicGameplay.Instance == null || countdown != m_countdown)
            {
                yield break;
            }

            // Remaining time is 240 s minus whole elapsed seconds. At 235.4 s elapsed, (int)235
            // gives 5 s, so "00:05" is shown in the enlarged red style. At 250 s, -10 s gives 0
            // minutes and -10 seconds, which are clamped to "00:00" and the loop ends.
            var span = new TimeSpan(0, 0, 0, 240 - (int)(Time.time - m_timeStart));
            var Minutes = span.Minutes;
            var Secondes = span.Seconds;
            if (Minutes == 0 && Secondes < 10)
            {
                LabelTimer.transform.localScale = Vector3.one * 1.6f;
                LabelTimer.effectColor = new Color(1, 0, 0, 1);
            }
            if (Minutes < 0)
            {
                Minutes = 0;
            }
            if (Secondes < 0)
            {
                Secondes = 0;
            }
            LabelTimer.text = string.Format("{0:00}:{1:00}", Minutes, Secondes);
            if (Minutes == 0 && Secondes == 0)
            {
                break;

            }
            yield return new WaitForSeconds(0.1f);
        }
        // The explosion waits until gameplay input allows movement again.
        while (!UI.Instance.InputsGameplay.CanMove)
        {
            yield return new WaitForSeconds(0.1f);
        }
        // Runs on CommonLoader rather than on this object.
        CommonLoader.Instance.StartCoroutine(TimerExplode());
    }

    private IEnumerator TimerExplode()
    {
        yield return new WaitForSeconds(1.7f);
        // Casts a ray through screen centre onto the ground plane y = 0 to find the world point
        // below the view.
        var ray = Camera.main.ViewportPointToRay(new Vector3(0.5f, 0.5f, 0));
        var p = new Plane(Vector3.up, 0);
        float dist;
        p.Raycast(ray, out dist);
        GameObject bonusExplosion = GameObjectExtension.Instantiate("Feedbacks/ColorWarBonusMercExplosion", Vector3.zero, Quaternion.identity);
        bonusExplosion.transform.FindChild("ColoredArea").GetComponent<UITexture>().color = GameTools.EnemyColor;

        bonusExplosion.SetParentNGUI(UI.Instance.CameraUI.gameObject);
        // That ground point, raised by 1, is converted through the viewport into UI camera space
        // so the effect sits over it.
        Vector3 posEnd = Camera.main.WorldToViewportPoint(ray.GetPoint(dist) + new Vector3(0, 1f, 0));
        bonusExplosion.transform.position = UI.Instance.CameraUI.ViewportToWorldPoint(posEnd);
        bonusExplosion.transform.SetZLocal(0);
        // The soldier fade runs alongside the next 1.7 s wait.
        CommonLoader.Instance.StartCoroutine(AlphaSoldiers());

        yield return new WaitForSeconds(1.7f);
       

        foreach (var squad in SoldiersManager.Instance.GetSquads(0))
        {
            var pos = Camera.main.WorldToViewportPoint(squad.CenterOfMass);
            // Squads whose centre lies more than 20% beyond any viewport edge are left untouched.
            if (pos.x < -0.2f || pos.x > 1.2f || pos.y > 1.2f || pos.y < -0.2f)
            {
                continue;
            }
            if (squad.FirstUnit is BossGeneric)
            {
                // Bosses take 1000 damage instead of the kill flags; other squads stop shooting
                // and are marked to be killed.
                squad.FirstUnit.Hit(1000);
            }
            else
            {
                squad.DisableShoot = true;
                squad.KillSquad = true;
            }
        }
        ClassicGameplay.Instance.SetMedalsAndPrisonners(false);
        // Medals and prisoners are set first, then the game ends one second later.
        yield return new WaitForSeconds(1);
        ClassicGameplay.Instance.GameOver();

    }

    private IEnumerator AlphaSoldiers()
    {
        // Alpha falls linearly from 1 to 0 over 2 s, so after 1 s soldiers and flags are at 0.5.
        // Soldier sprites are set to black at that alpha.
        float duration = 2f;
        float timer = duration;
        while (timer > 0f)
        {
            timer -= Time.deltaTime;
            var alpha = Mathf.Clamp01(timer/ duration);
            foreach (var squad in SoldiersManager.Instance.GetSquads(0))
            {
                var pos = Camera.main.WorldToViewportPoint(squad.CenterOfMass);
                if (pos.x < -0.2f || pos.x > 1.2f || pos.y > 1.2f || pos.y < -0.2f)
                {
                    continue;
                }
                foreach (var unit in squad.Units)
                {
                    if (unit is Soldier)
                    {
                        var soldier = (Soldier)unit;
                        soldier.Sprite.SetColor(new Color(0,0,0,alpha));
                        if (unit.Flag != null)
                        {
                            var flagSprite = unit.Flag.GetComponent<exSprite>();
                            flagSprite.color = new Color(flagSprite.color.r, flagSprite.color.g, flagSprite.color.b, alpha);

                        }

                    }
                }
            }
            yield return new WaitForEndOfFrame();
        }
    }

    private IEnumerator AlphaSoldiersBack()
    {
        // Same fade as AlphaSoldiers, over 0.3 s; alpha also falls from 1 to 0.
        float duration = 0.3f;
        float timer = duration;
        while (timer > 0f)
        {
            timer -= Time.deltaTime;
            var alpha = Mathf.Clamp01(timer / duration);
            foreach (var squad in SoldiersManager.Instance.GetSquads(0))
            {
                var pos = Camera.main.WorldToViewportPoint(squad.CenterOfMass);
                if (pos.x < -0.2f || pos.x > 1.2f || pos.y > 1.2f || pos.y < -0.2f)
                {
                    continue;
                }
                foreach (var unit in squad.Units)
                {
                    if (unit is Soldier)
                    {
                        var soldier = (Soldier)unit;
                        soldier.Sprite.SetColor(new Color(0, 0, 0, alpha));
                        if (unit.Flag != null)
                        {
                            var flagSprite = unit.Flag.GetComponent<exSprite>();
                            flagSprite.color = new Color(flagSprite.color.r, flagSprite.color.g, flagSprite.color.b, alpha);

                        }

                    }
                }
            }
            yield return new WaitForEndOfFrame();
        }
    }

    private void Update()
    {
        if ( m_unit != null )
        {
            float hp = m_unit.Life;
            float initialHp = m_unit.InitialLife;
            // The width scale is the life fraction: 50 of 200 life gives 0.25. Height and depth
            // are kept as they are.
            float percent = hp / initialHp;
            ForeGround.transform.localScale = new Vector3( percent , ForeGround.transform.localScale.y , ForeGround.transform.localScale.z );
        }
    }
}
