/*
 * Checks the music and UI sound layer through AudioController. MusicsManager picks a scene's A/B
 * track pair or the default pair, and MusicFadeButton and the manager switch between the two
 * tracks. The tests read the controller's current music, its playing list and its category
 * volumes. Components are added to inactive objects and configured before activation, so their
 * start-up code sees the lists and triggers. The constructor clears the static power-up jingle
 * counter, which would otherwise hold music back across tests.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class AudioTests : EngineTest
{
    private readonly AudioController m_controller;

    public AudioTests()
    {
        // A non-zero value makes the manager wait, as
        // MusicWaitsForPowerUpJinglesAndPlaysTheLatestSettings shows.
        PowerUpsManager.PlayingPowerUpMusic = 0;
        m_controller = new GameObject("AudioController").AddComponent<AudioController>();
    }

    private static MusicInfos Music(string scene, string a, string b)
    {
        MusicInfos music = new MusicInfos();
        music.SceneName = scene;
        music.AudioItemA = a;
        music.AudioItemB = b;
        return music;
    }

    /// <summary>
    /// Only CreationMap has its own pair; any other scene falls back to DefaultMusic, whose X is
    /// expected to be replaced by the value from IndexRandomMusic.
    /// </summary>
    private static MusicsManager Manager()
    {
        GameObject go = new GameObject("MusicsManager");
        go.SetActive(false);
        MusicsManager manager = go.AddComponent<MusicsManager>();
        manager.NewMusics = new List<MusicInfos> { Music("CreationMap", "Creation_A", "Creation_B") };
        manager.DefaultMusic = Music(string.Empty, "Music_X_A", "Music_X_B");
        go.SetActive(true);
        return manager;
    }

    private string Playing
    {
        // Returns null when nothing is playing, so tests can assert silence with Assert.Null.
        get { return m_controller.CurrentMusic == null ? null : m_controller.CurrentMusic.audioID; }
    }

    [Fact]
    public void TheSceneMusicSwitchesBetweenItsTracksInStep()
    {
        Manager();
        MusicFadeButton button = new GameObject("Fade").AddComponent<MusicFadeButton>();
        button.LevelName = "CreationMap";
        // The music volume comes from this stored preference; Sounds and foleys are expected at
        // their own values of 1 and 0.8.
        PlayerPrefs.SetFloat("MusicVolume", 0.5f);

        button.PlayMainMusic();
        Assert.Equal("Creation_A", Playing);
        Assert.Equal(0.5f, m_controller.GetCategoryVolume("Musics"));
        Assert.Equal(1f, m_controller.GetCategoryVolume("Sounds"));
        Assert.Equal(0.8f, m_controller.GetCategoryVolume("foleys"));
        EngineHost.Run(3f);

        // The two tracks share a playhead. After 3 s on A, B starts at 3 s, and switching back
        // after 2 more seconds resumes A at 5 s, with only one entry playing.
        button.PlaySecondMusic();
        Assert.Equal("Creation_B", Playing);
        Assert.Equal(3f, m_controller.CurrentMusic.audioTime, 1);
        EngineHost.Run(2f);

        button.PlayMainMusic();
        Assert.Equal("Creation_A", Playing);
        Assert.Equal(5f, m_controller.CurrentMusic.audioTime, 1);
        Assert.Single(m_controller.Playing);
    }

    [Fact]
    public void RestartOrANewSceneStartsTheMainTrackFromZero()
    {
        MusicsManager manager = Manager();
        manager.IndexRandomMusic = new List<int> { 6 };
        manager.PlayNormalMusic("CreationMap");
        manager.PlaySecondaryMusic();
        EngineHost.Run(1f);

        // The restart flag starts the main track again at 0 even though the scene is unchanged.
        manager.PlayNormalMusic("CreationMap", true);
        Assert.Equal(0f, m_controller.CurrentMusic.audioTime);

        // An unlisted scene uses the default pair with index 6. Changing the index to 7 afterwards
        // is expected to leave the track unchanged while the scene stays the same.
        manager.PlayNormalMusic("LevelAttack");
        Assert.Equal("Music_6_A", Playing);
        manager.PlaySecondaryMusic();
        Assert.Equal("Music_6_B", Playing);
        manager.IndexRandomMusic[0] = 7;
        manager.PlayNormalMusic("LevelAttack");
        Assert.Equal("Music_6_A", Playing);
    }

    [Fact]
    public void MusicWaitsForPowerUpJinglesAndPlaysTheLatestSettings()
    {
        MusicsManager manager = Manager();
        // A jingle is playing, so both music requests are held.
        PowerUpsManager.PlayingPowerUpMusic = 1;

        manager.PlayNormalMusic("CreationMap");
        manager.PlaySecondaryMusic();
        EngineHost.Run(1f);
        Assert.Null(Playing);

        PowerUpsManager.PlayingPowerUpMusic = 0;
        // After the jingle ends, music stays silent for another 1.5 s. Then the latest request,
        // the secondary track B, starts rather than A.
        EngineHost.Run(1.5f);
        Assert.Null(Playing);
        EngineHost.Run(1f);
        Assert.Equal("Creation_B", Playing);
    }

    [Fact]
    public void AResumedMusicPlaysFromWhereItWasPaused()
    {
        MusicsManager manager = Manager();
        // Resuming before anything has played starts nothing.
        manager.ResumeCurrentMusic();
        Assert.Null(Playing);
        manager.PlayNormalMusic("CreationMap");
        manager.PlaySecondaryMusic();
        EngineHost.Run(2f);

        // Pausing freezes the playhead: after 2 s of play and 2 s paused, the resumed track B
        // carries on from 2 s.
        manager.PauseCurrentMusic();
        EngineHost.Run(2f);
        manager.ResumeCurrentMusic();

        Assert.Equal("Creation_B", Playing);
        Assert.Equal(2f, m_controller.CurrentMusic.audioTime, 1);
    }

    [Fact]
    public void NothingPlaysWhileAudioIsDisabled()
    {
        MusicsManager manager = Manager();
        m_controller.DisableAudio = true;

        manager.PlayNormalMusic("CreationMap");
        manager.PlaySecondaryMusic();

        Assert.Null(Playing);
        // A category without a configured volume is expected to report 1.
        Assert.Equal(1f, m_controller.GetCategoryVolume("misc"));
    }

    private AudioItemPlayer Player(AudioItemPlayer.Trigger trigger)
    {
        GameObject go = new GameObject("Button");
        // The object stays inactive during setup so the trigger is set before the component
        // starts. The item name equals the trigger name, so PlayedItems shows which triggers
        // fired.
        go.SetActive(false);
        AudioItemPlayer player = go.AddComponent<AudioItemPlayer>();
        player.AudioItem = trigger.ToString();
        player.trigger = trigger;
        go.SetActive(true);
        return player;
    }

    [Fact]
    public void UISoundsPlayOnTheirTriggerOnly()
    {
        AudioItemPlayer start = Player(AudioItemPlayer.Trigger.OnStart);
        AudioItemPlayer click = Player(AudioItemPlayer.Trigger.OnClick);
        AudioItemPlayer over = Player(AudioItemPlayer.Trigger.OnMouseOver);
        AudioItemPlayer release = Player(AudioItemPlayer.Trigger.OnRelease);
        // One frame lets the OnStart player fire.
        EngineHost.Frame(0.1f);

        // Only one sound per trigger is expected. The press before OnClick, the hover-out, the
        // press-down for OnRelease and the click on the disabled component all stay silent.
        click.SendMessage("OnPress", true, SendMessageOptions.DontRequireReceiver);
        click.SendMessage("OnClick", null, SendMessageOptions.DontRequireReceiver);
        over.SendMessage("OnHover", false, SendMessageOptions.DontRequireReceiver);
        over.SendMessage("OnHover", true, SendMessageOptions.DontRequireReceiver);
        release.SendMessage("OnPress", true, SendMessageOptions.DontRequireReceiver);
        release.SendMessage("OnPress", false, SendMessageOptions.DontRequireReceiver);
        click.enabled = false;
        click.SendMessage("OnClick", null, SendMessageOptions.DontRequireReceiver);

        Assert.Equal(new[] { "OnStart", "OnClick", "OnMouseOver", "OnRelease" }, m_controller.PlayedItems);
    }

    [Fact]
    public void TheAudioControllerIsCreatedOnceAndKeptAcrossScenes()
    {
        // The fixture's controller is removed so AudioChecker must build one from the prefab.
        Object.DestroyImmediate(m_controller.gameObject);
        GameObject prefab = EngineHost.MakePrefab(new GameObject("AudioControllerPrefab"));
        prefab.AddComponent<AudioController>();
        GameObject checker = EngineHost.MakePrefab(new GameObject("AudioChecker"));
        checker.AddComponent<AudioChecker>().PrefabAudioController = prefab;
        Application.LoadLevel("Splash");
        Object.Instantiate(checker);
        AudioController created = AudioController.Instance;

        Application.LoadLevel("CreationMap");
        // Entering a second scene with another checker must reuse the first controller. That
        // controller is named after the scene it was made in, is a clone rather than the prefab,
        // and holds one AudioController.
        Object.Instantiate(checker);

        Assert.True(created != null);
        Assert.Same(created, AudioController.Instance);
        Assert.Equal("AudioController Splash", created.name);
        Assert.NotSame(prefab, created.gameObject);
        Assert.Single(GameObject.Find("AudioController Splash").GetComponentsInChildren<AudioController>());
    }
}
