using System.Linq;
using UnityEngine;
using Xunit;

public class FacebookTests : ServerTest
{
    private static GenericPopup NextPopup()
    {
        EngineHost.Frame(0.1f);
        RunUntil(() => GameObject.Find("Popup") != null);
        return GameObject.Find("Popup").GetComponent<GenericPopup>();
    }

    [Fact]
    public void LoggingInLinksTheAccountOrRestoresTheLinkedOne()
    {
        SocialManager social = new GameObject("SocialManager", typeof(SocialManager)).GetComponent<SocialManager>();
        string name = NewName();
        Account account = CreateAccount(name, 4);
        FB.SetUser("fb-" + name, "token-" + name, "friend1", "friend2");
        FacebookManager.Initialize();
        FacebookManager.Login();

        Assert.Equal(new[] { "friend1", "friend2" }, social.Friends.Select(f => f.Id));
        Assert.Contains("FacebookConnect", Analytics.Instance.Events);
        // The failed lookup is sent once more, and its answer offers the link again.
        RunUntil(() => EngineHost.s_roots.Count(root => root.name == "Popup") == 2);
        NextPopup().OnYes();
        RunUntil(() => account.FacebookId == "fb-" + name);
        NextPopup().OnNo();

        PlayerPrefs.DeleteAll();
        CreateAccount(NewName(), 0);
        TranslationBase.Instance = new TranslationBase(new TranslationTable());
        TranslationBase.Instance.current.Texts["Account_2"] = "{0} is yours.";
        TranslationBase.Instance.current.Texts["Account_3"] = "Play as {0}?";
        FacebookManager.Login();
        GenericPopup restore = NextPopup();
        Assert.Equal(name + " is yours.\nPlay as " + name + "?", restore.Message.text);
        restore.OnYes();

        AssertRestarted(account);
    }

    [Fact]
    public void InvitesLowerTheRemainingCountAndFriendsWhoJoinedAddPrisms()
    {
        LevelCreation creation = new GameObject("Code", typeof(LevelCreation)).GetComponent<LevelCreation>();
        creation.Ranking = new GameObject("Ranking");
        string name = NewName();
        Account account = CreateAccount(name, 0);
        NetworkWrapper.Instance.GetPlayer(name, (state, node) => GameTools.Player = new NetworkPlayer(node));
        RunUntil(() => GameTools.Player != null);
        int prisms = ScoringLevel.PrismToAdd;
        FacebookManager.InviteFriends();
        Assert.Equal(10, GameTools.Player.InviteRemaining);

        FB.SetUser("fb-" + name, "token-" + name, "friend1", "friend2");
        FacebookManager.Login();
        FacebookManager.InviteFriends();
        Assert.Equal(8, GameTools.Player.InviteRemaining);
        RunUntil(() => account.Profile["invite_remaining"].AsInt == 8);
        Account friend = CreateAccount(NewName(), 1);
        NetworkWrapper.Instance.SetFacebookID("friend1");
        RunUntil(() => friend.FacebookId != null);
        PlayerPrefs.SetString("Login", name);
        PlayerPrefs.SetString("Hash", account.Hash);
        Assert.True(creation.Ranking.activeSelf);
        FacebookManager.InviteFriends();
        RunUntil(() => ScoringLevel.PrismToAdd == prisms + 1);

        Assert.False(creation.Ranking.activeSelf);
        FacebookManager.Logout();
        Assert.Empty(FacebookManager.FriendIds);
        Assert.False(FB.IsLoggedIn);
    }
}
