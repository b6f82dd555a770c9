/*
 * Exercises GPGManager against a PlayGamesPlatform whose signed-in user the tests set by hand. It
 * covers linking an account on sign-in, restoring a linked account, achievements held while signed
 * out, and turning stats into achievements and a leaderboard score. It also covers reading a save
 * bundle back from its bytes. The server round trips finish asynchronously, so RunUntil pumps
 * frames until the server's account shows the change.
 */
using System.Linq;
using GooglePlayGames;
using SimpleJSON;
using UnityEngine;
using Xunit;

public class GooglePlayGamesTests : ServerTest
{
    [Fact]
    public void SigningInLinksTheAccountOrRestoresTheLinkedOne()
    {
        string name = NewName();
        Account account = CreateAccount(name, 5);
        // Arguments are Google id, player id, access token and email, each tied to the name so
        // every run is distinct.
        PlayGamesPlatform.SetUser("g-" + name, "id-" + name, "access-" + name, name + "@example.org");
        // Passing true is expected to switch on saved games in the platform configuration.
        GPGManager.Initialize(true);
        GPGManager.Login();

        Assert.True(PlayGamesPlatform.Instance.Configuration.SavedGamesEnabled);
        // A successful sign-in stores 0 under the auto-login-unactivated key, while -1 would mean
        // nothing was written.
        Assert.Equal(0, PlayerPrefs.GetInt(GPGManager.GPGAutoLoginUnactivated, -1));
        RunUntil(() => account.GooglePlayGamesId == "g-" + name);
        Assert.NotNull(GPGManager.GetPortrait());
        // The default save name is "Save " followed by the access token.
        Assert.Equal("Save access-" + name, GPGManager.GetDefaultSaveFileName());

        // With local prefs wiped and a different account created, signing in with the same Google
        // id finds the first account linked. A popup then offers to take it back, and Yes restores
        // it.
        PlayerPrefs.DeleteAll();
        CreateAccount(NewName(), 0);
        GPGManager.Logout();
        GPGManager.Login();
        RunUntil(() => GameObject.Find("Popup") != null);
        GameObject.Find("Popup").GetComponent<GenericPopup>().OnYes();

        AssertRestarted(account);
    }

    [Fact]
    public void AFailedSignInIsRememberedAndStepsWaitForTheNextFlush()
    {
        // A null user makes sign-in fail, which is remembered as 1 under the auto-login key.
        PlayGamesPlatform.SetUser(null, null, null, null);
        GPGManager.Login();
        GPGManager.UnlockAchievement("Unlocked");
        GPGManager.IncrementAchievement("Stepped", 2, true);

        // Neither the unlock nor the increment reached the platform while signed out.
        Assert.Equal(1, PlayerPrefs.GetInt(GPGManager.GPGAutoLoginUnactivated));
        Assert.Empty(PlayGamesPlatform.Instance.Achievements);
        PlayGamesPlatform.SetUser("g1", "id1", "access1", "g1@example.org");
        GPGManager.Login();
        GPGManager.IncrementAchievement("Stepped", 3, false);
        GPGManager.FlushAchievements();
        // The 2 steps made before sign-in and the 3 made after reach the platform as one total of
        // 5, and only after FlushAchievements.
        Assert.Equal(5, PlayGamesPlatform.Instance.Achievements["Stepped"]);
    }

    [Fact]
    public void TheBridgeTurnsStatsIntoAchievementsAndTheLeaderboardGetsTheElo()
    {
        PlayGamesPlatform.SetUser("g2", "id2", "access2", "g2@example.org");
        GPGManager.Login();
        TWGooglePlayGamesSuccess.Initialize();
        SuccesManager stats = NetworkWrapper.Instance.gameObject.AddComponent<SuccesManager>();
        // The stat values are chosen so that three ids below reach 100 and a fourth does not.
        stats.SetVarData("AP004", 2);
        stats.SetVarData("AP000", 17);
        stats.UpdateVarData("AD004", 1);
        stats.UpdateVarData("AD004", 1);
        // The elo comes from the server JSON as the string "1234" and reaches the leaderboard as
        // the integer 1234.
        GameTools.Player = new NetworkPlayer(JSON.Parse("{\"elo\":\"1234\"}"));
        new TWGooglePlayGamesLeaderboard().SendScore();
        GPGManager.ShowAchievements();

        PlayGamesPlatform platform = PlayGamesPlatform.Instance;
        Assert.Equal(100, platform.Achievements["CgkI78unua8dEAIQCw"]);
        foreach (string level in new[] { "CgkI78unua8dEAIQAg", "CgkI78unua8dEAIQAw", "CgkI78unua8dEAIQBA" })
        {
            Assert.Equal(100, platform.Achievements[level]);
        }
        Assert.False(platform.Achievements.ContainsKey("CgkI78unua8dEAIQBQ"));
        Assert.Equal(2, platform.Achievements["CgkI78unua8dEAIQDA"]);
        Assert.Equal(1234, platform.Scores["YOUR_LEADERBOARD_ID"]);
        Assert.Equal(new[] { "Achievements" }, platform.ShownScreens);
    }

    [Fact]
    public void ASaveBundleComesBackFromItsBytesAndADamagedOneDoesNot()
    {
        byte[] bytes = GPGSaveDataBundle.ToByteArray(new GPGSaveDataBundle("hash1", "Pseudo1"));

        // A full byte array round-trips both fields, printed pseudo first.
        Assert.Equal("Pseudo=Pseudo1 Hash=hash1", GPGSaveDataBundle.FromByteArray(bytes).ToString());
        // Cutting the bytes in half, or giving none, yields null instead of an exception.
        Assert.Null(GPGSaveDataBundle.FromByteArray(bytes.Take(bytes.Length / 2).ToArray()));
        Assert.Null(GPGSaveDataBundle.FromByteArray(new byte[0]));
    }
}
