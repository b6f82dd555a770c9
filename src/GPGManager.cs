/*
 * Wraps Google Play Games for sign-in, leaderboards and achievements, and ties the signed-in
 * player to a server-side account. Initialize sets up the platform instance that the other members
 * reach through PlayGamesPlatform.Instance, so it must run before them. A successful Authenticate
 * runs LoginCallback, which asks the server for the account linked to the user's ID token.
 * OnGetGPGLinkedAccount then either links the current ID to the local account or offers to switch
 * to the linked one. Achievement unlocks and queued increments live in two static dictionaries for
 * the life of the process.
 */
using System;
using System.Collections.Generic;
using GooglePlayGames;
using GooglePlayGames.BasicApi;
using GooglePlayGames.BasicApi.SavedGame;
using GooglePlayGames.OurUtils;
using SimpleJSON;
using UnityEngine;
using UnityEngine.SocialPlatforms;

internal static class GPGManager
{
    public const string GPGAutoLoginUnactivated = "GPGAutoLoginUnactivated";
    public const string LoggerCategory = "GPGS";

    /// <summary>
    /// Name, security hash and color index from the last status-0 linked-account reply;
    /// GetOldGPGAccount copies them into PlayerPrefs.
    /// </summary>
    private static string s_name;
    private static string s_hash;
    private static int s_colorID;

    public static event Action OnLoginComplete = delegate { };
    public static event Action OnLogOut = delegate {  };

    /// <summary>
    /// IDs already sent as unlocked in this run; entries are never removed, so each ID is reported
    /// at most once per run.
    /// </summary>
    private static readonly Dictionary<string, bool> UnlockedAchievements = new Dictionary<string, bool>();
    private static readonly Dictionary<string, int> PendingIncrements = new Dictionary<string, int>();

    /// <summary>
    /// withSaveGames only decides whether saved games are enabled in the configuration; plugin
    /// debug logging is turned off afterwards.
    /// </summary>
    public static void Initialize(bool withSaveGames)
    {
        var builder = new PlayGamesClientConfiguration.Builder();
        if (withSaveGames)
        {
            builder = builder.EnableSavedGames();
        }
        var configuration = builder.Build();

        PlayGamesPlatform.InitializeInstance(configuration);
        PlayGamesPlatform.DebugLogEnabled = false;
    }

    public static void Login()
    {
        if (Authenticated)
        {
            return;
        }

        PlayGamesPlatform.Instance.localUser.Authenticate(LoginCallback);
    }

    public static void Logout()
    {
        PlayGamesPlatform.Instance.SignOut();

        if (OnLogOut != null)
        {
            OnLogOut();
        }
    }

    public static bool Authenticated
    {
        get { return PlayGamesPlatform.Instance.localUser.authenticated; }
    }

    public static void PostScoreToLeaderBoard(long score, string boardId)
    {
        PostScoreToLeaderBoard(score, boardId, null);
    }

    public static void PostScoreToLeaderBoard(long score, string boardId, Action<bool> OnScorePosted)
    {
        PlayGamesPlatform.Instance.ReportScore(score, boardId, OnScorePosted);
    }

    public static void ShowAllLeaderBoards()
    {
        PlayGamesPlatform.Instance.ShowLeaderboardUI();
    }

    public static void ShowLeaderBoard(string boardId)
    {
        PlayGamesPlatform.Instance.ShowLeaderboardUI(boardId);
    }

    public static void ShowAchievements()
    {
        PlayGamesPlatform.Instance.ShowAchievementsUI();
    }

    public static void UnlockAchievement(string achievementId)
    {
        UnlockAchievement(achievementId, null);
    }

    /// <summary>
    /// When signed out it returns without recording the ID, so a later call retries. The ID is
    /// marked unlocked right after the request is sent, without waiting for onSuccess, so repeat
    /// calls in the same run send nothing.
    /// </summary>
    public static void UnlockAchievement(string achievementId, Action<bool> onSuccess)
    {
        if (!Authenticated || UnlockedAchievements.ContainsKey(achievementId))
        {
            return;
        }

        PlayGamesPlatform.Instance.ReportProgress(achievementId, 100, onSuccess);
        UnlockedAchievements[achievementId] = true;
    }

    public static void IncrementAchievement(string achievementId)
    {
        IncrementAchievement(achievementId, false);
    }

    public static void IncrementAchievement(string achievementId, bool thenFlush)
    {
        IncrementAchievement(achievementId, 1, thenFlush);
    }

    /// <summary>
    /// Adds steps to the count already queued for the ID: a queued 2 plus steps 3 stores 5. There
    /// is no sign-in check, so steps keep queuing while offline.
    /// </summary>
    public static void IncrementAchievement(string achievementId, int steps, bool thenFlush)
    {
        // make sure we have everything
        if (PendingIncrements.ContainsKey(achievementId))
        {
            steps += PendingIncrements[achievementId];
        }

        PendingIncrements[achievementId] = steps;

        if (thenFlush)
        {
            FlushAchievements();
        }
    }

    public static void FlushAchievements()
    {
        FlushAchievements(null);
    }

    /// <summary>
    /// When signed out it returns and the queue stays intact. Otherwise it sends one request per
    /// queued ID, all sharing the same callback, and then empties the queue. The loop does not
    /// modify the dictionary, so enumerating its keys is valid.
    /// </summary>
    public static void FlushAchievements(Action<bool> onAchievementIncremented)
    {
        if (!Authenticated)
        {
            return;
        }

        foreach (var achievementId in PendingIncrements.Keys)
        {
            PlayGamesPlatform.Instance.IncrementAchievement(achievementId, PendingIncrements[achievementId], onAchievementIncremented);
        }

        PendingIncrements.Clear();
    }

    public static string GetDefaultSaveFileName()
    {
        return "Save " + GetAccessToken();
    }

    /// <summary>
    /// On failure only the PlayerPrefs flag is set. On success, subscribers are notified before the
    /// linked-account lookup starts, and LogUserInfos is queued onto the game thread.
    /// </summary>
    private static void LoginCallback(bool success)
    {
        if (!success)
        {
            Logger.LogError("GPG login failed !", LogLevel.High, LoggerCategory);
            PlayerPrefs.SetInt(GPGAutoLoginUnactivated, 1);
            return;
        }
        PlayerPrefs.SetInt(GPGAutoLoginUnactivated, 0);

        if (OnLoginComplete != null)
        {
            OnLoginComplete();
        }

        NetworkWrapper.Instance.GetGPGLinkedAccount(GetUserIdToken(), OnGetGPGLinkedAccount);

        PlayGamesHelperObject.RunOnGameThread(LogUserInfos);
    }

    private static void OnGetGPGLinkedAccount(HttpServiceJSONCall.ConnectionState connectionState, JSONNode jsonNode)
    {
        // A 422 error while a local pseudo exists links the current Play Games ID to the local
        // account; any other error does nothing.
        if (connectionState.Status == HttpServiceJSONCall.ConnectionStateStatus.Error)
        {
            if (connectionState.StatusCode == 422 && !string.IsNullOrEmpty(GameTools.GetPlayerPseudo()))
            {
                ValidateLinkAccount();
            }
            return;
        }

        // Status 0 means the server already holds an account linked to this ID.
        if (jsonNode["status"].AsInt == 0)
        {
            s_name = jsonNode["name"];
            s_hash = jsonNode["security_hash"];
            s_colorID = jsonNode["color"].AsInt;
            // With no local pseudo the description stays the key Account_2. Otherwise both
            // translated messages are filled with the linked name and joined by a newline.
            // Answering Yes switches to the linked account.
            if (s_name != GameTools.GetPlayerPseudo())
            {
                string messageDescription = "Account_2";
                if (!string.IsNullOrEmpty(GameTools.GetPlayerPseudo()))
                {
                    List<string> pList = new List<string>();
                    pList.Add(s_name);
                    messageDescription = TranslationBase.Instance.GetTranslationFor("Account_2");
                    messageDescription = UILabelParameters.GetParameterText(messageDescription, pList);
                    string messageDescription2 = TranslationBase.Instance.GetTranslationFor("Account_3");
                    messageDescription2 = UILabelParameters.GetParameterText(messageDescription2, pList);
                    messageDescription = messageDescription + "\n" + messageDescription2;
                }
                NetworkWrapper.Instance.StartCoroutine(
                    GenericPopup.CreatePopup
                    (
                        "Warning",
                        messageDescription,
                        GenericPopup.PopupType.YesNo,
                        () =>
                        {
                            GetOldGPGAccount();
                        },
                        null,
                        null,
                        1f,
                        new[] { s_name },
                        null
                    )
                );
            }
        }
        else
        {
            // A nonzero status links the current Play Games ID to the local account.
            Logger.LogError("OnGetGPGLinkedAccount ERROR ", LogLevel.Low, LoggerCategory);
            ValidateLinkAccount();
        }
    }

    private static void ValidateLinkAccount()
    {
        NetworkWrapper.Instance.SetGooglePlayGamesID(GetUserId());
    }

    /// <summary>
    /// Overwrites the local color, hash and login, destroys the NetworkWrapper object immediately,
    /// then loads the Splash scene.
    /// </summary>
    private static void GetOldGPGAccount()
    {
        Color color = ColorTool.GetColorFromIndex(s_colorID);
        PlayerPrefsX.SetColor("PlayerColor", color);
        PlayerPrefs.SetString("Hash", s_hash);
        PlayerPrefs.SetString("Login", s_name);
        UnityEngine.Object.DestroyImmediate(NetworkWrapper.Instance.gameObject);
        Application.LoadLevel("Splash");
    }

    private static void LogUserInfos()
    {
    }
    /// <summary>
    /// These casts throw InvalidCastException if localUser is not a PlayGamesLocalUser.
    /// </summary>
    public static Texture2D GetPortrait()
    {
        return ((PlayGamesLocalUser)PlayGamesPlatform.Instance.localUser).image;
    }
    private static string GetUserIdToken()
    {
        return ((PlayGamesLocalUser)PlayGamesPlatform.Instance.localUser).idToken;
    }
    private static string GetUserId()
    {
        return ((PlayGamesLocalUser)PlayGamesPlatform.Instance.localUser).id;
    }

    private static string GetEmail()
    {
        return ((PlayGamesLocalUser)PlayGamesPlatform.Instance.localUser).Email;
    }

    private static string GetAccessToken()
    {
        return ((PlayGamesLocalUser)PlayGamesPlatform.Instance.localUser).accessToken;
    }
}
