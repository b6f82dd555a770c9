/*
 * Drives the new-profile button: local name and colour checks, creating the account on the server,
 * each refusal's message, and the optional reward video before the creation map loads. The
 * constructor builds the labels, panels and button once per test. Type then sets the name and runs
 * one frame so the button checks it again.
 */
using SimpleJSON;
using UnityEngine;
using Xunit;

public class ProfileCreationTests : ServerTest
{
    private readonly UILabel m_pseudo;
    private readonly UILabel m_error;
    private readonly GameObject m_video;
    private readonly GameObject m_createPanel;
    private readonly CreateNewProfilButton m_create;
    private readonly UIButton m_button;

    public ProfileCreationTests()
    {
        // An AdManager must exist before the video tests can ask for an ad.
        new GameObject("AdManager", typeof(AdManager));
        m_pseudo = new GameObject("newLabelPseudo").AddComponent<UILabel>();
        m_error = new GameObject("Listener", typeof(UILabel), typeof(NewProfileErrorLabel)).GetComponent<UILabel>();
        m_video = new GameObject("VideoPanel");
        // The video panel starts hidden, and a successful creation is detected by it becoming
        // active.
        m_video.SetActive(false);
        m_createPanel = new GameObject("CreatePanel");
        GameObject button = new GameObject("CreateButton", typeof(Collider), typeof(UIButton));
        m_button = button.GetComponent<UIButton>();
        m_create = button.AddComponent<CreateNewProfilButton>();
        m_create.Listener = m_error.gameObject;
        m_create.VideoParent = m_video;
        m_create.CreateAcountParent = m_createPanel;
        m_create.SpriteColor = new GameObject("Color").AddComponent<UITexture>();
        ColorSelector.SelectedColorIndex = 2;
    }

    /// <summary>
    /// Sets the pseudo label, then runs a frame so the button updates its enabled state from the
    /// new text.
    /// </summary>
    private void Type(string name)
    {
        m_pseudo.text = name;
        EngineHost.Frame(0.1f);
    }

    [Fact]
    public void TheButtonTakesOnlyAValidNameAndATeamColour()
    {
        // A name equal to the translated Login_6 text is refused, as "Pseudo" shows in the loop
        // below.
        TranslationBase.Instance.current.Texts["Login_6"] = "Pseudo";
        // Refused: one character, fourteen characters, a dot, a space, and the placeholder text.
        foreach (string name in new[] { "A", "Fourteen_chars", "Dot.ted", "Spa ced", "Pseudo" })
        {
            Assert.False(m_create.IsNameValid(name), name);
        }
        // "Ab" (2) and "Thirteen_char" (13) pass, so online names run from 2 to 13 characters.
        Assert.True(m_create.IsNameValid("Ab"));
        Assert.True(m_create.IsNameValid("Thirteen_char"));
        // Offline, the minimum length is lifted and "A" passes. The flag is reset so later tests
        // run online.
        OfflineVersion.IsOffline = true;
        Assert.True(m_create.IsNameValid("A"));
        OfflineVersion.IsOffline = false;

        Type("Spa ced");
        Assert.False(m_button.isEnabled);
        Type("Valid");
        Assert.True(m_button.isEnabled);
        // Once a TexturesModifier exists, the saved player colour is checked too: black disables
        // the button and colour index 1 enables it.
        new GameObject("TexturesModifier", typeof(TexturesModifier));
        PlayerPrefsX.SetColor("PlayerColor", Color.black);
        Type("Valid");
        Assert.False(m_button.isEnabled);
        PlayerPrefsX.SetColor("PlayerColor", ColorTool.GetColorFromIndex(1));
        Type("Valid");
        Assert.True(m_button.isEnabled);
    }

    [Fact]
    public void ANewProfileIsCreatedOnTheServerAndKeptOnTheDevice()
    {
        string name = NewName();
        Type(name);
        // The button disables itself while the request is pending, and the video panel opening
        // marks success.
        m_create.OnClickButton();
        EngineHost.Frame(0.1f);
        Assert.False(m_button.isEnabled);
        RunUntil(() => m_video.activeSelf);

        // Login and hash are kept in PlayerPrefs so later sessions can sign in as this account.
        Assert.Equal(name, PlayerPrefs.GetString("Login"));
        Assert.Equal(Server.FindAccount(name).Hash, PlayerPrefs.GetString("Hash"));
        Assert.Equal(ColorTool.GetColorFromIndex(2), GameTools.PlayerColor);
        Assert.False(m_createPanel.activeSelf);
        Assert.Contains("EntersName", Analytics.Instance.Events);
    }

    /// <summary>
    /// Clears the error label, submits the name, waits for any message, and checks the button was
    /// enabled again before returning the message.
    /// </summary>
    private string Refusal(string name)
    {
        m_error.text = string.Empty;
        Type(name);
        m_create.OnClickButton();
        RunUntil(() => m_error.text != string.Empty);
        Assert.True(m_button.enabled);
        return m_error.text;
    }

    [Fact]
    public void EachRefusalShowsItsReasonAndFreesTheButton()
    {
        string taken = NewName();
        CreateAccount(taken, 0);
        string banned = NewName();
        Server.Ban(banned);

        // Each refusal maps to its own key: taken name, invalid characters, banned name, and a
        // hash that does not match player 7.
        Assert.Equal("Login_3", Refusal(taken));
        Assert.Equal("Login_8", Refusal("Dot.ted"));
        Assert.Equal("Login_10", Refusal(banned));
        GameTools.Player = new NetworkPlayer(JSON.Parse("{\"id\":\"7\"}"));
        PlayerPrefs.SetString("Hash", "forged");
        Assert.Equal("Login_5", Refusal(NewName()));
        GameTools.Player = null;
        // Nothing answers on this local port, so the request fails with the connection-lost text.
        WWWRequest.ServerUrl = "http://127.0.0.1:1/";
        Assert.Equal("Connection lost", Refusal(NewName()));
    }

    [Fact]
    public void WatchingTheVideoGrantsMoneyThenOpensTheMap()
    {
        Account account = CreateAccount(NewName(), 1);
        // With an ad available, watching it credits 100 money on the server before the map opens
        // about a second later.
        Vungle.MakeAdAvailable();

        m_create.WatchVideo();
        RunUntil(() => account.Money == 100);
        EngineHost.Run(1.1f);

        Assert.Equal("CreationMap", Application.loadedLevelName);
    }

    [Fact]
    public void SkippingTheVideoOrHavingNoAdOpensTheMapWithoutMoney()
    {
        Account account = CreateAccount(NewName(), 1);
        // Declining the video still leads to the creation map after the delay, and no money is
        // granted.
        m_create.DontWatchVideo();
        m_create.WatchVideo();
        EngineHost.Run(1.1f);
        Assert.Equal("CreationMap", Application.loadedLevelName);

        GameObject other = new GameObject("OtherButton");
        other.SetActive(false);
        // A button on an inactive object with no ad still loads the map, which gives two
        // loading-screen events in total.
        other.AddComponent<CreateNewProfilButton>().WatchVideo();
        EngineHost.Run(1.1f);
        Assert.Equal(2, Analytics.Instance.Events.FindAll(e => e.StartsWith("StartLoadingScreen")).Count);
        Assert.Equal(0, account.Money);
    }
}
