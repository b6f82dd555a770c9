/*
 * Runs the Facebook login and invite flows through the FB helper and the test server. NextPopup
 * steps one frame, then polls until an object named Popup exists and returns its GenericPopup. The
 * first test links a new Facebook user to the current account, then offers to restore that linked
 * account from a fresh one. The second tracks the invite count and the prisms granted for a friend
 * who has joined.
 */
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
        // Sets the Facebook user's id and token from the account name and gives it two friends.
        FB.SetUser("fb-" + name, "token-" + name, "friend1", "friend2");
        FacebookManager.Initialize();
        FacebookManager.Login();

        Assert.Equal(new[] { "friend1", "friend2" }, social.Friends.Select(f => f.Id));
        Assert.Contains("FacebookConnect", Analytics.Instance.Events);
        // Answering yes links the Facebook id to the current account on the server.
        NextPopup().OnYes();
        RunUntil(() => account.FacebookId == "fb-" + name);
        Wait(300);
        Assert.Null(GameObject.Find("Popup"));

        // Clearing PlayerPrefs and creating another account sends the same Facebook login through
        // the restore path, whose popup lists existing account names.
        PlayerPrefs.DeleteAll();
        CreateAccount(NewName(), 0);
        FacebookManager.Login();
        Assert.Equal(2, social.Friends.Count);
        GenericPopup restore = NextPopup();
        Assert.Equal("Account_2\nAccount_3", restore.Message.text);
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
        // Before a Facebook login, inviting leaves the count at 10. With two friends it drops to
        // 8, and a closed dialog does not lower it.
        FacebookManager.InviteFriends();
        Assert.Equal(10, GameTools.Player.InviteRemaining);

        FB.SetUser("fb-" + name, "token-" + name, "friend1", "friend2");
        FacebookManager.Login();
        FacebookManager.InviteFriends();
        Assert.Equal(8, GameTools.Player.InviteRemaining);
        FB.CloseNextDialog();
        FacebookManager.InviteFriends();
        Assert.Equal(8, GameTools.Player.InviteRemaining);
        RunUntil(() => account.Profile["invite_remaining"].AsInt == 8);
        Account friend = CreateAccount(NewName(), 1);
        // Linking "friend1" to another account makes it a friend who has joined. The next invite
        // adds one prism and hides the ranking.
        NetworkWrapper.Instance.SetFacebookID("friend1");
        RunUntil(() => friend.FacebookId != null);
        PlayerPrefs.SetString("Login", name);
        PlayerPrefs.SetString("Hash", account.Hash);
        Assert.True(creation.Ranking.activeSelf);
        FacebookManager.InviteFriends();
        RunUntil(() => ScoringLevel.PrismToAdd == prisms + 1);

        Assert.False(creation.Ranking.activeSelf);
        bool loggedOut = false;
        FacebookManager.OnLogOut += () => loggedOut = true;
        // Logging out raises OnLogOut and clears the friend ids and the FB login.
        FacebookManager.Logout();
        Assert.True(loggedOut);
        Assert.Empty(FacebookManager.FriendIds);
        Assert.False(FB.IsLoggedIn);
    }
}
