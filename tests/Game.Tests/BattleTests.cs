/*
 * Sets up a battle scene with loader, shoot-manager and gameplay objects, then checks the
 * mercenary catalogue. It also checks how hired mercenaries move, shoot, die and revive, and how
 * the boss life gauge counts down. Hire places a mercenary in squad 0 at the origin with fixed
 * team stats, and Enemy puts units into squad 1 or into a given squad. SoldiersManager and the
 * mercenary boosts are statics, so the constructor replaces or resets them before each test.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class BattleTests : ServerTest
{
    public BattleTests()
    {
        SoldiersManager.Instance = new SoldiersManager();
        GlobalsVariables.MercsHPBoost = 0f;
        GlobalsVariables.MercsReviveCount = 0;
        ColorWarState.SupportBonuses.Clear();
        new GameObject("Battle", typeof(CommonLoader), typeof(ShootManager), typeof(ClassicGameplay), typeof(UI));
        // The drop boost starts at 3 so that a mercenary's death can be seen clearing it to 0.
        new GameObject("DropConfig", typeof(DropConfig)).GetComponent<DropConfig>().DropBoostOnTank = 3;
        new GameObject("MainCamera", typeof(Camera)).tag = "MainCamera";
        UI.Instance.CameraUI = new GameObject("CameraUI", typeof(Camera)).GetComponent<Camera>();
        Prefab("Soldiers/BoomerBomb", typeof(BoomerBomb));
        Prefab("Soldiers/BulletAntiTurret", typeof(BulletAntiTurret));
        // Gives the death-blast feedback prefab a UITexture child; the death tests later expect
        // exactly one such texture under the interface camera, tinted in the player's colour.
        new GameObject("ColoredArea", typeof(UITexture)).transform.parent = Prefab("Feedbacks/ColorWarBonusMercExplosion").transform;
    }

    private static T Hire<T>(T mercenary, int life = 200) where T : Mercenary
    {
        mercenary.GameObject = new GameObject("Mercenary", typeof(MercenaryMonoBehavior));
        // The range bonus of 1 and the shoot rate of 0.5 feed the mercenary's behaviour; the team
        // stats below give range 10, speed 4 and damage 5.
        mercenary.GameObject.GetComponent<MercenaryMonoBehavior>().Infos = new MercenariesManager.MercenaryInfos { ShootRangePercentToAdd = 1f, ShootRate = 0.5f };
        Squad squad = new Squad(0);
        squad.Add(mercenary);
        SoldiersManager.Instance.AddSquad(squad);
        mercenary.InitializePosition(Vector3.zero);
        mercenary.Initialize();
        mercenary.SetTeamInformation(new TeamInformation { ShootRange = 10f, SoldierSpeed = 4f, ShootDamage = 5 });
        return mercenary;
    }

    private static T Enemy<T>(T unit, Vector3 position, int life, Squad squad = null) where T : Unit
    {
        // Squad 1 is the enemy side by default. Passing a squad lets several units share it, and
        // it is registered only once.
        squad = squad ?? new Squad(1);
        unit.Position = position;
        unit.Life = life;
        squad.Add(unit);
        if (!SoldiersManager.Instance.Squads.Contains(squad))
        {
            SoldiersManager.Instance.AddSquad(squad);
        }
        return unit;
    }

    [Fact]
    public void TheCatalogueFindsMercenariesAndTheCounterToEachItem()
    {
        GameObject go = new GameObject("Mercenaries", typeof(MacroItemInfos));
        // Items 0, 1 and 2 are a turret, a tank and a default item; GetMercenaryAgainst takes
        // these indexes.
        go.GetComponent<MacroItemInfos>().Items = new List<ItemInfos> { new ItemInfos { MicroItem = CommonLoader.SpecialItem.Turret }, new ItemInfos { MicroItem = CommonLoader.SpecialItem.Tank }, new ItemInfos() };
        go.SetActive(false);
        MercenariesManager manager = go.AddComponent<MercenariesManager>();
        manager.Mercenaries = new List<MercenariesManager.MercenaryInfos>
        {
            new MercenariesManager.MercenaryInfos { Index = 3, Name = "Crok", ScriptType = MercenaryType.AntiTurret, UITextureName = "crok" },
            new MercenariesManager.MercenaryInfos { Index = 5, Name = "Grunt", ScriptType = MercenaryType.Normal },
            new MercenariesManager.MercenaryInfos { Index = 7, Name = "Tanker", ScriptType = MercenaryType.AntiTank, UITextureName = "tanker", Enabled = false }
        };
        go.SetActive(true);

        // The name lookup ignores case and returns -1 when nothing matches.
        Assert.Equal(3, manager.GetMercenaryId("CROK"));
        Assert.Equal(-1, manager.GetMercenaryId("Nobody"));
        // The disabled Tanker still has a texture but is not returned as a mercenary, so the tank
        // item at index 1 has no counter. The turret gets Crok, the default item gets the Normal
        // Grunt, and a negative index gives null.
        Assert.Equal("tanker", MercenariesManager.GetMercenaryTexture(7));
        Assert.Null(MercenariesManager.GetMercenary(7));
        Assert.Null(MercenariesManager.GetCurrentMercenary());
        MercenariesManager.MercenarySelected = 3;
        Assert.True(MercenariesManager.HasMercenary(MercenaryType.AntiTurret));
        MercenariesManager.MercenarySelected = -1;
        Assert.Equal("Crok", manager.GetMercenaryAgainst(0).Name);
        Assert.Null(manager.GetMercenaryAgainst(1));
        Assert.Equal("Grunt", manager.GetMercenaryAgainst(2).Name);
        Assert.Null(manager.GetMercenaryAgainst(-1));
    }

    [Fact]
    public void ACrokWalksCorksATurretAndWaitsForItsCooldown()
    {
        MercenaryCrok crok = Hire(new MercenaryCrok { Infos = new MercenaryCrokInfos() });
        Vector3 destination = new Vector3(0f, 0f, 4f);
        Squad players = new Squad(0);
        Unit near = new Unit { Destination = new Vector3(1f, 0f, 4f) };
        players.Add(near);
        players.Add(new Unit { Destination = destination });
        SoldiersManager.Instance.AddSquad(players);
        crok.SetDestination(ref destination);
        // Setting the mercenary's destination moves a player unit whose destination is next to it
        // from x 1 out to x 3.
        Assert.Equal(new Vector3(3f, 0f, 4f), near.Destination);
        Turret turret = Enemy(new Turret(), new Vector3(0f, 0f, 12f), 100);

        // The crok is expected to walk to the turret and cork it without damaging it.
        RunUntil(() => turret.IsCorked);
        // Clearing CorkedUntil ends the cork early. The turret stays uncorked through the next 5
        // s, and the crok corks it again only after that.
        turret.CorkedUntil = 0f;
        EngineHost.Run(5f);
        Assert.False(turret.IsCorked);
        RunUntil(() => turret.IsCorked);
        Assert.Equal(100, turret.Life);
        // After corking, the crok is expected to be back at its own destination.
        Assert.Equal(destination, crok.Position);
    }

    [Fact]
    public void AMercenaryShootsTheClosestEnemyButNeverAHelicopter()
    {
        Hire(new MercenaryCrok { Infos = new MercenaryCrokInfos() });
        // Measured from the mercenary at the origin, the helicopter is at distance 1, the soldier
        // at 3 and the far unit at 4.5.
        HeliPigment heli = Enemy(new HeliPigment(), new Vector3(0f, 0f, 1f), 10);
        Unit soldier = Enemy(new Unit(), new Vector3(0f, 0f, 3f), 10);
        Unit far = Enemy(new Unit(), new Vector3(0f, 0f, 4.5f), 10);

        // Only the soldier should die: the closer helicopter is never targeted, and the farther
        // unit is not the closest.
        RunUntil(() => soldier.IsDead);
        Assert.Equal(10, heli.Life);
        Assert.Equal(10, far.Life);
    }

    [Fact]
    public void ABoomerBombsTheFirstOpenLineOfTurtles()
    {
        Hire(new MercenaryBoomer { Infos = new MercenaryBoomerInfos() });
        TurtleSquad squad = new TurtleSquad(1);
        Turtle closed = Enemy(new Turtle { Line = 0 }, new Vector3(0f, 0f, 6f), 20, squad);
        Turtle open = Enemy(new Turtle { Line = 1, Opened = true }, new Vector3(0f, 0f, 8f), 20, squad);
        Turtle beside = Enemy(new Turtle { Line = 1, Opened = true }, new Vector3(1f, 0f, 8f), 20, squad);

        RunUntil(() => open.Life < 20);
        // The bomb is expected to take 11 from each turtle on the first open line and leave the
        // closed line untouched.
        Assert.Equal(9, open.Life);
        Assert.Equal(9, beside.Life);
        Assert.Equal(20, closed.Life);
    }

    [Fact]
    public void AMercenaryRevivesWhileItCanThenCountsItsLoss()
    {
        // A 50% HP boost, one revive and the doubled-life bonus together give the expected
        // starting life of 500.
        GlobalsVariables.MercsHPBoost = 0.5f;
        GlobalsVariables.MercsReviveCount = 1;
        ColorWarState.SupportBonuses.Add(ColorWarState.ColorWarBonusSupport.MercLifeDoubled);
        GameHistoriesManager.Instance.StartNewHistory();
        MercenaryCrok crok = Hire(new MercenaryCrok { Infos = new MercenaryCrokInfos() });
        Assert.Equal(500, crok.Life);

        // After two 500-point hits and 3 s, the single revive is expected to bring the crok back
        // at full life.
        crok.Hit(500);
        crok.Hit(500);
        EngineHost.Run(3f);
        Assert.False(crok.IsDead);
        Assert.Equal(500, crok.Life);
        // With no revive left, this hit is a loss. It is counted once, logged as the first
        // analytics event and as the history's last action, and the drop boost falls to 0.
        crok.Hit(500);
        Assert.Equal(1, ClassicGameplay.Instance.MercenaryLost);
        Assert.StartsWith("MercenaryDeath", Analytics.Instance.Events[0]);
        Assert.Equal(GameAction.GameActionType.MercenaryDeath, GameHistoriesManager.Instance.GetCurentHistory().LastGameAction.ActionType);
        Assert.Equal(0, GameObject.Find("DropConfig").GetComponent<DropConfig>().DropBoostOnTank);
        // After 0.7 s the dead mercenary is removed from its squad and from the sprite batch.
        EngineHost.Run(0.7f);
        Assert.Empty(crok.Squad.Units);
        Assert.DoesNotContain(crok.Sprite, SoldiersManager.Instance.SpriteBatchInfos.SpriteBatch.Sprites);
    }

    [Fact]
    public void TheDeathBlastWipesTheVisibleEnemiesAndHurtsBosses()
    {
        ColorWarState.SupportBonuses.Add(ColorWarState.ColorWarBonusSupport.MercenaryDeathBlast);
        MercenaryCrok crok = Hire(new MercenaryCrok { Infos = new MercenaryCrokInfos() });
        // Only the x offset separates the visible unit from the off-screen one; the boss with 1500
        // life is expected to lose 1000 rather than die.
        Unit visible = Enemy(new Unit(), new Vector3(0f, 0f, 30f), 50);
        Unit offScreen = Enemy(new Unit(), new Vector3(500f, 0f, 30f), 50);
        BossGeneric boss = Enemy(new BossGeneric(), new Vector3(1f, 0f, 30f), 1500);

        // A 200-point hit kills the crok with no revive available, which sets off the death blast.
        crok.Hit(200);
        EngineHost.Run(3f);

        Assert.True(visible.IsDead);
        Assert.False(offScreen.IsDead);
        Assert.Equal(500, boss.Life);
        // The blast is also expected to settle the medals and tint the flash texture in the
        // player's colour.
        Assert.True(ClassicGameplay.Instance.MedalsSettled);
        Assert.Equal(GameTools.PlayerColor, UI.Instance.CameraUI.GetComponentInChildren<UITexture>().color);
    }

    [Fact]
    public void TheLifeGaugeNamesTheBossThenCountsDownAndWipesThePlayer()
    {
        TranslationBase.Instance.current.Texts["Boss_name_4"] = "Crusher";
        LifeGauge gauge = new GameObject("LifeGauge").AddComponent<LifeGauge>();
        gauge.VisualRoot = new GameObject("Visual");
        gauge.ForeGround = new GameObject("Fore").AddComponent<UISprite>();
        gauge.Background = new GameObject("Back").AddComponent<UISprite>();
        gauge.Label = new GameObject("Label").AddComponent<UILabel>();
        gauge.LabelTimer = new GameObject("Timer").AddComponent<UILabel>();
        gauge.BackgroundTimer = new GameObject("TimerBack").AddComponent<UISprite>();
        // A life of 50 out of an initial 200 gives the foreground scale of 0.25 asserted below.
        BossGeneric boss = Enemy(new BossGeneric { GameObject = new GameObject("Boss", typeof(BossMonoBehavior)), InitialLife = 200 }, Vector3.zero, 50);
        BossMonoBehavior parts = boss.GameObject.GetComponent<BossMonoBehavior>();
        parts.Legs = new BossPart { Name = "Legs" };
        parts.Cannons[0] = new BossPart { Name = "Gun" };
        // The part names, the translated boss name and the cannon upgrade make up the gauge label,
        // whose text is asserted exactly.
        parts.UpgradeCannon0 = Pod.UpgradeId.Range;
        MercenaryCrok crok = Hire(new MercenaryCrok { Infos = new MercenaryCrokInfos() });
        crok.Position = new Vector3(0f, 0f, 30f);

        gauge.SetUnitToDisplay(boss);
        EngineHost.Frame(0.1f);
        Assert.Equal("Legs Crusher  -Gun- Boss_initiale_61", gauge.Label.text);
        Assert.Equal(0.25f, gauge.ForeGround.transform.localScale.x);
        ClassicGameplay.Instance.State = ClassicGameplay.GameState.Playing;
        // The gauge is set again once the state is Playing, and the countdown then runs.
        gauge.SetUnitToDisplay(boss);
        // 232 one-second frames are expected to leave 8 seconds on the clock, shown in red.
        for (int second = 0; second < 232; second++)
        {
            EngineHost.Frame(1f);
        }
        Assert.Equal("00:08", gauge.LabelTimer.text);
        Assert.Equal(new Color(1f, 0f, 0f, 1f), gauge.LabelTimer.effectColor);
        // With movement disabled the timer reaches zero, but the wipe waits. Once movement is
        // enabled again, 5 s later the mercenary is dead, one flash texture is present and the
        // game is over.
        UI.Instance.InputsGameplay.CanMove = false;
        EngineHost.Run(20f);
        Assert.Equal("00:00", gauge.LabelTimer.text);
        Assert.False(crok.IsDead);
        UI.Instance.InputsGameplay.CanMove = true;
        EngineHost.Run(5f);
        Assert.True(crok.IsDead);
        Assert.Single(UI.Instance.CameraUI.GetComponentsInChildren<UITexture>());
        Assert.Equal(ClassicGameplay.GameState.GameOver, ClassicGameplay.Instance.State);
    }
}
