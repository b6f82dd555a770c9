/*
 * Runs the post-battle and navigation screens against the server fixture. These cover replay
 * summaries saved to and read from disk, the debrief report and its replay button, revenge and
 * colour-war launches, scene navigation, the return screen, daily quests and the fame display.
 * Most tests build a screen on an inactive object, fill its fields and then activate it so its
 * start-up code sees them. They then press its button or run the engine for the delays the screen
 * waits on. Player, opponent and scene state live in statics, so the constructor resets the
 * revenge lock, the attack target and the last scene before each test.
 */
using System;
using System.IO;
using System.Linq;
using SimpleJSON;
using UnityEngine;
using Xunit;

public class BattleScreensTests : ServerTest
{
    public BattleScreensTests()
    {
        ButtonRevenge.LockRevengeStarted = false;
        LevelAttack.PlayerToAttack = null;
        ScenesManager.LastScene = null;
    }

    /// <summary>
    /// Creates the object with T already attached and optionally under a parent, so one call gives
    /// both the component and its place in the hierarchy.
    /// </summary>
    private static T Add<T>(string name, GameObject parent = null) where T : Component
    {
        GameObject go = new GameObject(name, typeof(T));
        if (parent != null)
        {
            go.transform.parent = parent.transform;
        }
        return go.GetComponent<T>();
    }

    /// <summary>
    /// Writes straight into the active translation table so the screens render known text instead
    /// of raw keys.
    /// </summary>
    private static void Translate(string key, string text)
    {
        TranslationBase.Instance.current.Texts[key] = text;
    }

    [Fact]
    public void ReplaySummariesKeepTheNewestOnDiskAndLoadBack()
    {
        // A fresh folder per run keeps earlier replay files from affecting the file count.
        string root = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
        EngineHost.SetPersistentDataPath(root);
        GamePlayedInformation.GamePlayedInformations.Clear();
        // Builds twenty-two summaries from day 22 down to day 1, each given its day as the third
        // constructor argument. When the JSON has no elo_defender, that argument becomes the
        // defender's Elo change, as the expected 4 for day 4 shows.
        for (int day = 22; day >= 1; day--)
        {
            GamePlayedInformation.GamePlayedInformations.Add(new GamePlayedInformation(JSON.Parse("{\"name\":\"A" + day + "\",\"win\":\"true\"}"), "2026-01-" + day.ToString("00"), day));
        }
        GamePlayedInformation.SaveToDisk();
        string folder = Directory.GetDirectories(root).Single();
        // The replay folder name is asserted exactly, and every file is saved under that single
        // folder.
        Assert.Equal("Replays17", Path.GetFileName(folder));
        string kept = Path.Combine(folder, GamePlayedInformation.GamePlayedInformations.Find(info => info.Attacker == "A22").FileName);
        // Editing one saved file on disk lets the test prove later that loading reads the files
        // back rather than keeping the in-memory list.
        File.WriteAllText(kept, File.ReadAllText(kept).Replace("\"A", "\"Kept"));
        // The date argument "error" cannot be parsed, so this entry's date comes from the JSON,
        // and its elo_defender of -7 overrides the 0 argument.
        GamePlayedInformation.GamePlayedInformations.Add(new GamePlayedInformation(JSON.Parse("{\"name\":\"New\",\"date\":\"2/1/2026 10:00:00 AM\",\"elo_defender\":\"-7\"}"), "error", 0));
        GamePlayedInformation.SaveToDisk();
        GamePlayedInformation.LoadFromDisk();
        GamePlayedInformation.GamePlayedInformations.Sort();

        // There are twenty-three summaries but only 20 files. The three oldest, days 1 to 3, are
        // expected to be dropped, so after loading and sorting the oldest entry is day 4.
        Assert.Equal(20, Directory.GetFiles(folder).Length);
        GamePlayedInformation oldest = GamePlayedInformation.GamePlayedInformations[0];
        Assert.Equal(new DateTime(2026, 1, 4), oldest.Date);
        Assert.Equal(4, oldest.EloChangeDefender);
        // A summary with "win" true is expected to mean the defender lost, while the newest entry,
        // which has no win field, counts as a defender victory.
        Assert.False(oldest.DefenderVictory);
        GamePlayedInformation newest = GamePlayedInformation.GamePlayedInformations.Last();
        Assert.Equal(-7, newest.EloChangeDefender);
        Assert.True(newest.DefenderVictory);
        Assert.Contains(GamePlayedInformation.GamePlayedInformations, info => info.Attacker.StartsWith("Kept"));
    }

    [Fact]
    public void AReportMarksItsAreaAndReplaysTheAttackInAnotherColour()
    {
        // The player's colour 7 equals the report's colour, which is what makes the replay switch
        // the player to another colour.
        GameTools.Player = new NetworkPlayer(JSON.Parse("{\"color\":\"7\"}"));
        Add<MacroLevelCommon>("Map").Areas.Add(Add<AreaBehavior>("Area"));
        MacroLevelCommon.Instance.Areas[0].AreaId = 2;
        GameObject report = new GameObject("Report");
        // The report stays inactive until its fields are set, so DebriefItem starts with them.
        report.SetActive(false);
        DebriefItem debrief = report.AddComponent<DebriefItem>();
        debrief.AreaID = 5;
        debrief.ColorIndex = 7;
        debrief.SoldierSkin = "Desert";
        debrief.LabelPseudo = Add<UILabel>("Pseudo", report);
        debrief.LabelPseudo.text = "Rival";
        debrief.ColoredArea = Add<UISprite>("Colored", report);
        debrief.AreaPositions = new[] { Add<Transform>("First"), Add<Transform>("Second") };
        debrief.AreaPositions[1].position = new Vector3(7f, 0f, 0f);
        report.SetActive(true);
        // The coloured sprite is expected at the second area position and painted with colour 7.
        Assert.Equal(new Vector3(7f, 0f, 0f), debrief.ColoredArea.transform.position);
        Assert.Equal(ColorTool.GetColorFromIndex(7), debrief.ColoredArea.color);

        GameObject button = new GameObject("Replay", typeof(Collider), typeof(ButtonShowReplay));
        button.transform.parent = report.transform;
        button.GetComponent<ButtonShowReplay>().ShowReplay();
        // 1.1 s of running lets the replay start before the scene and the replay statics are
        // checked.
        EngineHost.Run(1.1f);

        Assert.Equal("Rival", LevelAttackReplay.PlayerAttacker);
        Assert.Equal("Desert", SkinMacroBuilder.SoldierSkin);
        Assert.True(LevelAttack.ReplayMode && SkinMacroBuilder.Reversed && ScenesManager.ForcedAwake);
        // Because the attacker and the player shared colour 7, the player is expected to be
        // recoloured to index 0.
        Assert.Equal(ColorTool.GetColorFromIndex(0), GameTools.Player.Color);
        Assert.Equal("LevelAttack", Application.loadedLevelName);
    }

    [Fact]
    public void ARevengeFetchesTheOpponentUnlessTheirVersionIsNewer()
    {
        GameTools.Player = new NetworkPlayer(JSON.Parse("{}"));
        Translate("Replay_Update", "Update the game");
        // Sets up the soft-upgrade popup prefab that the button shows when the rival's version is
        // newer.
        Prefab("SoftUpgrade", typeof(UILabel), typeof(SoftUpgrade));
        string rival = NewName();
        // The rival's account is created on the server with 4, the enemy colour index expected
        // once the attack loads.
        CreateAccount(rival, 4);
        ButtonRevenge revenge = new GameObject("Revenge", typeof(Collider), typeof(ButtonRevenge)).GetComponent<ButtonRevenge>();
        revenge.PlayerName = rival;
        revenge.PlayerID = 9;
        revenge.PlayerVersion = "2.1";
        // Version 2.1 is treated as newer, so instead of fetching the rival the popup appears with
        // the translated text and the lock stays released.
        revenge.ClickRevenge();
        Assert.Equal("Update the game", GameObject.Find("SoftUpgrade(Clone)").GetComponent<UILabel>().text);
        Assert.False(ButtonRevenge.LockRevengeStarted);

        revenge.PlayerVersion = "1.0";
        revenge.PlayerName = NewName();
        // An unknown name still goes through a click, and the lock must be released again before
        // the next click.
        revenge.ClickRevenge();
        RunUntil(() => !ButtonRevenge.LockRevengeStarted);
        revenge.PlayerName = rival;
        revenge.ClickRevenge();
        RunUntil(() => Application.loadedLevelName == "LevelAttack");
        Assert.Equal(rival, LevelAttack.PlayerToAttack.Name);
        Assert.Equal(ColorTool.GetColorFromIndex(4), GameTools.EnemyColor);
        // The rival's ID 9 is expected twice in the player's revenge list.
        Assert.Equal(new[] { 9, 9 }, GameTools.Player.RevengesDone);
        Assert.True(ScoringLevel.IsRevenge);
        // The lock must still be released once the level's own LevelCreation exists.
        Add<LevelCreation>("Code");
        Assert.False(ButtonRevenge.LockRevengeStarted);
    }

    [Fact]
    public void TheColourWarLaunchOffersKeysOrCapturesTheScreenAndPlaysTheTransition()
    {
        // The player has no keys, so the first launch must open the shop's no-more-keys prefab
        // instead of loading.
        GameTools.Player = new NetworkPlayer(JSON.Parse("{}"));
        Add<LevelCreation>("Code").KeysLabel = Add<UILabel>("Keys");
        NetworkWrapper.Instance.gameObject.AddComponent<SuccesManager>();
        new GameObject("Audio", typeof(AudioController), typeof(MusicsManager));
        Add<AdManager>("Ads");
        Vungle.MakeAdAvailable();
        EngineHost.RegisterResource("Shop/NoMoreKeys", EngineHost.MakePrefab(new GameObject("NoMoreKeys")));
        // Builds the colour-war root with a camera and the fake texture that the launch is
        // expected to fill, at a height of 720.
        Add<Camera>("Camera", Add<UIRoot>("Root_ColorWar").gameObject);
        UITexture fake = Add<UITexture>("FakeTexture", GameObject.Find("Root_ColorWar"));
        new GameObject("Root_Front");
        ButtonLaunchColorWar launch = new GameObject("Launch", typeof(Collider), typeof(ButtonLaunchColorWar)).GetComponent<ButtonLaunchColorWar>();
        launch.StartTransition();
        Assert.NotNull(GameObject.Find("NoMoreKeys(Clone)"));

        GameTools.Player.Keys = 1;
        // With one key the launch loads ColorWarSelection; the scene pieces are then created as
        // that scene would provide them.
        launch.StartTransition();
        RunUntil(() => Application.loadedLevelName == "ColorWarSelection");
        Assert.Equal(720, fake.height);
        ColorWarScene scene = Add<ColorWarScene>("Scene");
        scene.TransitionHexaParent = new GameObject("Hexa");
        // The hexagon parent starts hidden, and the transition is expected to show it.
        scene.TransitionHexaParent.SetActive(false);
        Add<UITexture>("Hexagon", scene.TransitionHexaParent);
        scene.ContainerColorWar = new GameObject("ColorWarContainer");
        // After 1.2 s the transition is expected to have shown the hexagons, shrunk the captured
        // texture to zero, brought the container to full scale and logged the end of the loading
        // screen.
        EngineHost.Run(1.2f);

        Assert.True(scene.TransitionHexaParent.activeSelf);
        Assert.Equal(Vector3.zero, fake.transform.localScale);
        Assert.Equal(Vector3.one, scene.ContainerColorWar.transform.localScale);
        Assert.StartsWith("StopLoadingScreen CreationToColorMap ", Analytics.Instance.Events.Last());
    }

    [Fact]
    public void NavigationGoesToTheAttackBackToTheLastSceneAndIntoMicroLevels()
    {
        Application.LoadLevel("LevelSelection");
        // ScenesManager.LoadLevel is used so the previous scene is recorded for LoadPreviousScene.
        ScenesManager.LoadLevel("CreationMap");
        ButtonAttack attack = Add<ButtonAttack>("Attack");
        // Only the press-down message navigates; the release leaves the scene unchanged.
        attack.SendMessage("OnPress", false, SendMessageOptions.DontRequireReceiver);
        Assert.Equal("CreationMap", Application.loadedLevelName);
        attack.SendMessage("OnPress", true, SendMessageOptions.DontRequireReceiver);
        Assert.Equal("ChooseAttack", Application.loadedLevelName);
        Add<LoadPreviousScene>("Back").OnPress(true);
        Assert.Equal("CreationMap", Application.loadedLevelName);

        // LoadMicroLevel is expected to read the terrain item and the versus level from labels
        // with these names.
        Add<UILabel>("ItemTerrains").text = "Geyser";
        Add<UILabel>("VSLevel").text = "4";
        LoadMicroLevel direct = Add<LoadMicroLevel>("Direct");
        // Without the versus screen the level loads at once, with every item slot set to the
        // terrain item from the label.
        direct.UseVSScreen = false;
        direct.LevelToLoad = "Level3";
        direct.SendMessage("OnPress", true, SendMessageOptions.DontRequireReceiver);
        Assert.Equal("Level3", Application.loadedLevelName);
        Assert.All(CommonLoader.ItemsSet, item => Assert.Equal(CommonLoader.SpecialItem.Geyser, item));
        Add<LoadPreviousScene>("Back").OnPress(true);
        Assert.Equal("CreationMap", Application.loadedLevelName);

        Add<UILabel>("ItemTerrains").text = "Tesla";
        Add<UILabel>("VSLevel").text = "4";
        // With the versus screen, VersusScene loads after a delay and receives level 4 from the
        // label. The scene to load after it is expected to be LevelSelection.
        Add<LoadMicroLevel>("Versus").SendMessage("OnPress", true, SendMessageOptions.DontRequireReceiver);
        EngineHost.Run(1.1f);
        Assert.Equal("VersusScene", Application.loadedLevelName);
        Assert.Equal(4, VersusScene.VersusToLoad);
        Assert.Equal("LevelSelection", VersusScene.SceneToLoad);
    }

    private static ArcadeToCreationScene ReturnScreen(bool win)
    {
        // The static result is set before the screen starts because it decides which tip the label
        // shows.
        ArcadeToCreationScene.Win = win;
        GameObject screen = new GameObject("Return");
        screen.SetActive(false);
        ArcadeToCreationScene scene = screen.AddComponent<ArcadeToCreationScene>();
        scene.Texture = Add<UITexture>("Texture", screen);
        scene.Texture.material = new Material();
        scene.Label = new GameObject("Tip", typeof(UILabel), typeof(UILabelParameters)).GetComponent<UILabel>();
        scene.SpriteTimer = Add<UISprite>("Timer", screen);
        screen.SetActive(true);
        // One frame lets the screen's start-up code fill the label and the material.
        EngineHost.Frame(0.1f);
        return scene;
    }

    [Fact]
    public void TheReturnScreenNamesTheWinnerOrTheDefenderAndPaintsBothColours()
    {
        // Tips 17 to 19 read as wins and tips 20 to 22 as losses, so whichever tip is picked, the
        // text names the person the test expects.
        foreach (int tip in Enumerable.Range(17, 6))
        {
            Translate("Tip_" + tip, (tip < 20 ? "Well played " : "Beaten by ") + "{0}");
        }
        GameTools.Player = new NetworkPlayer(JSON.Parse("{\"name\":\"Me\",\"color\":\"1\"}"));
        LevelAttack.PlayerToAttack = new NetworkPlayer(JSON.Parse("{\"name\":\"Foe\",\"color\":\"5\"}"));

        ArcadeToCreationScene won = ReturnScreen(true);
        Assert.Equal("Well played Me", won.Label.text);
        // The material receives the player's colour 1 as _MyColor and the opponent's colour 5 as
        // _TheirColor.
        Assert.Equal(ColorTool.GetColorFromIndex(1), won.Texture.material.GetColor("_MyColor"));
        Assert.Equal(ColorTool.GetColorFromIndex(5), won.Texture.material.GetColor("_TheirColor"));
        // A loss names the defender instead of the player.
        Assert.Equal("Beaten by Foe", ReturnScreen(false).Label.text);
    }

    [Fact]
    public void ADailyQuestShowsItsProgressAndItsRewardGivesAKey()
    {
        string name = NewName();
        Account account = CreateAccount(name, 0);
        // The player starts with 2 keys; claiming the reward is expected to make it 3, both on
        // screen and on the server account.
        GameTools.Player = new NetworkPlayer(JSON.Parse("{\"name\":\"" + name + "\",\"keys\":\"2\"}"));
        UILabel keys = Add<LevelCreation>("Code").KeysLabel = Add<UILabel>("Keys");
        Translate("Color_3", "yellow");
        Translate("Q_Win", "Win as {0}");
        // Defines a soft-currency quest with a reward of 50, a threshold of 3 and colour 3, whose
        // title fills {0} with the translated colour name.
        DailyQuest quest = new DailyQuest { ID = "Q_Win", QuestColor = 3, DailyRewardType = DailyRewardType.SOFT, rewardCount = 50, TresholdValue = 3 };
        // Clearing the stored progress keeps a previous run's count from pre-filling the bar.
        DailyQuestSingleton.Instance.Progress.Remove("Q_Win");
        GameObject entry = new GameObject("Quest");
        entry.SetActive(false);
        DailyQuestContainer container = entry.AddComponent<DailyQuestContainer>();
        container.DailyQuest = quest;
        container.Title = Add<UILabel>("Title", entry);
        container.RewardButton = Add<UIButton>("Reward", entry);
        container.RewardCountLabel = Add<UILabel>("Count", entry);
        container.XPRewardObj = Add<UILabel>("XP", entry).gameObject;
        container.SCRewardObj = Add<UISprite>("Soft", entry).gameObject;
        container.HCRewardObj = Add<UISprite>("Hard", entry).gameObject;
        container.FinishObj = Add<UILabel>("Finish", entry).gameObject;
        container.XSprite = Add<UISprite>("X", entry).gameObject;
        // One object serves as KeySprite, KeyX and KeyLabel.
        container.KeySprite = container.KeyX = container.KeyLabel = Add<UISprite>("Key", entry).gameObject;
        container.RewardRect = new GameObject("Rect");
        container.ProgressBar = Add<UISlider>("Bar", entry);
        container.ProgressLabel = Add<UILabel>("Progress", entry);
        entry.SetActive(true);
        // Initialise runs after activation, and each push then needs a frame before the labels
        // update.
        container.Initialise();
        DailyQuestSingleton.Instance.PushDailyQuest("Q_Win", 1);
        EngineHost.Frame(0.1f);

        Assert.Equal("Win as yellow", container.Title.text);
        Assert.Equal("50", container.RewardCountLabel.text);
        Assert.True(container.SCRewardObj.activeSelf && !container.HCRewardObj.activeSelf);
        Assert.Equal("1/3", container.ProgressLabel.text);
        // At 1 of 3 the reward button stays hidden; pushing 2 more reaches the threshold and shows
        // it.
        Assert.False(container.RewardButton.gameObject.activeSelf);
        DailyQuestSingleton.Instance.PushDailyQuest("Q_Win", 2);
        EngineHost.Frame(0.1f);
        Assert.True(container.RewardButton.gameObject.activeSelf);
        container.GetReward();

        Assert.Equal(SuccesState.Completed, quest.State);
        Assert.Equal("3", keys.text);
        // The key is applied at once, leaving nothing pending in KeysToAdd, and the server profile
        // is polled until it also shows 3.
        Assert.Equal(0, LevelCreation.KeysToAdd);
        RunUntil(() => account.Profile["keys"].AsInt == 3);
    }

    [Fact]
    public void TheFameDisplayShowsOwnedMedalsTheTitleAndThePlatinumName()
    {
        // The medals list holds 5, 7 and 8 but items only 5 and 8. GetAllMedals is expected to
        // return just 5 and 8, and the slot that would show 7 is hidden.
        GameTools.Player = new NetworkPlayer(JSON.Parse("{\"name\":\"Me\",\"title\":\"600\",\"items\":[\"5\",\"8\"],\"medals\":[\"5\",\"7\",\"8\"]}"));
        // Registers title 600 so the title sprite can show it.
        TitlesManager.Instance.Titles.Add(new TitlesManager.TitleInfos { Id = 600 });
        GameObject fame = new GameObject("Fame");
        fame.SetActive(false);
        MacroMedalRoot root = fame.AddComponent<MacroMedalRoot>();
        root.Medals = Enumerable.Range(0, 3).Select(i => Add<UISprite>("Medal" + i, fame)).ToList();
        root.TitleSprite = Add<UISprite>("Title", fame);
        root.GoldSprites = Add<UILabel>("Gold", fame).gameObject;
        root.PlatiniumSprites = Add<UILabel>("Platinum", fame).gameObject;
        fame.SetActive(true);

        Assert.Equal("medal_5", root.Medals[0].spriteName);
        Assert.False(root.Medals[1].gameObject.activeSelf);
        Assert.Equal("medal_8", root.Medals[2].spriteName);
        Assert.Equal(new[] { 5, 8 }, GameTools.Player.GetAllMedals());
        Assert.Equal("Title_600", root.TitleSprite.spriteName);
        // The gold display is expected to be hidden, and the platinum one to show the player's
        // name.
        Assert.False(root.GoldSprites.activeSelf);
        Assert.Equal("Me", root.PlatiniumSprites.GetComponent<UILabel>().text);

        root.OpponnentMedal = true;
        // Toggling the object re-runs its enable code with OpponnentMedal set. The opponent is
        // assigned only afterwards, so the display must pick it up within 0.2 s.
        fame.SetActive(false);
        fame.SetActive(true);
        LevelAttack.PlayerToAttack = new NetworkPlayer(JSON.Parse("{\"name\":\"Foe\",\"medals\":[\"8\"]}"));
        EngineHost.Run(0.2f);
        Assert.Equal("medal_8", root.Medals[0].spriteName);
    }
}
