/*
 * Wraps the Facebook SDK as a static, event-driven service: Initialize starts the SDK, and a
 * session found at init or opened by Login raises OnLoginComplete and then fetches friends. Login
 * also asks the game server which account the Facebook token belongs to, and a popup can swap the
 * local login, hash and color for that account and restart from Splash. Friend ids live in one
 * shared static list that is rebuilt on each successful fetch and handed to SocialManager. Invites
 * sent through the request dialog are reported to the server, which may award prisms.
 */
using Facebook;
using Facebook.MiniJSON;
using SimpleJSON;
using System;
using System.Collections.Generic;
using UnityEngine;

internal static class FacebookManager
{
    /// <summary>
    /// Makes CheckLinkedAccount send the Facebook id once per run; nothing resets it, Logout
    /// included.
    /// </summary>
    private static bool s_checkAccountDone;
    /// <summary>
    /// With s_hash and s_name, holds the linked account's data between the server reply and the
    /// player confirming GetOldFacebookAccount.
    /// </summary>
    private static int s_colorID;
    private static string s_hash;
    /// <summary>
    /// FriendIds returns this same instance, so callers see it cleared and refilled in place.
    /// </summary>
    private static List<SocialFriend> s_friendIds = new List<SocialFriend>();
    private static string s_name;

    /// <summary>
    /// Each event starts with an empty handler, so raising it with no subscribers does nothing.
    /// </summary>
    public static event Action OnGetFriendsComplete = delegate { };

    public static event Action OnInitComplete = delegate { };

    public static event Action OnLoginComplete = delegate { };

    public static event Action OnLogOut = delegate { };

    public static List<SocialFriend> FriendIds
    {
        get
        {
            return s_friendIds;
        }
    }

    public static void Initialize()
    {
        if (!FB.IsInitialized)
            FB.Init(InitCallback, OnHideUnity);
    }

    public static void Login()
    {
        // Any existing session is closed before the email, publish_actions and user_friends
        // permissions are requested.
        FB.Logout();
        FB.Login("email,publish_actions,user_friends", LoginCallback);
    }

    public static void Logout()
    {
        FB.Logout();
        s_friendIds.Clear();
        // Raised after the cache is emptied, so handlers already see no friends.
        CallLogOut();
    }

    public static void GetFriends()
    {
        FB.API("/me/friends?fields=id,name", HttpMethod.GET, GetFriendsCallback);
    }

    private static void InitCallback()
    {
        // Only a restored session reaches login handlers here; unlike LoginCallback, no
        // linked-account lookup follows.
        if (FB.IsLoggedIn)
        {
            if (OnLoginComplete != null)
            {
                OnLoginComplete();
            }

            GetFriends();
        }
    }

    internal static void InviteFriends()
    {
        if (!FB.IsLoggedIn)
        {
            // The invite is dropped, not queued; the player must invite again once logged in.
            Login();
            return;
        }

        FB.AppRequest("Hey join me on Tactile Wars !", null, null, null, string.Empty, string.Empty, Callback);
    }

    private static void Callback(FBResult result)
    {
        JSONNode json = JSONNode.Parse(result.Text);

        // Without a "to" array in the result, nothing is reported or deducted.
        JSONArray arrayFriendId = json["to"] as JSONArray;
        if (arrayFriendId == null)
        {
            return;
        }

        int invitedCount = arrayFriendId.Count;

        NetworkWrapper.Instance.InviteFriends(invitedCount, FriendsInvited);

        // Deducted when the request is sent, without waiting for the reply; 3 recipients lower
        // InviteRemaining by 3.
        GameTools.Player.InviteRemaining -= invitedCount;
    }

    private static void FriendsInvited(HttpServiceJSONCall.ConnectionState connectionState, JSONNode jsonNode)
    {
        if (connectionState.Status == HttpServiceJSONCall.ConnectionStateStatus.Error)
        {
            return;
        }

        // The "won" count goes into the prisms to add; any count above zero also hides the
        // ranking.
        int numFriendConvinced = jsonNode["won"].AsInt;

        ScoringLevel.PrismToAdd += numFriendConvinced;
        if (numFriendConvinced > 0)
        { 
            LevelCreation.Instance.HideRanking();
        }
    }



    /// <summary>
    /// Passed to FB.Init as its hide callback and does nothing.
    /// </summary>
    private static void OnHideUnity(bool isGameShown)
    {

    }

    private static void LoginCallback(FBResult result)
    {
        // Logged on every login attempt, successful or not.
        Analytics.Instance.FacebookConnect();

        if (string.IsNullOrEmpty(result.Error) && FB.IsLoggedIn)
        {
            if (OnLoginComplete != null)
            {
                OnLoginComplete();
            }

            NetworkWrapper.Instance.GetFacebookLinkedAccount(FB.AccessToken, OnGetFacebookLinkedAccount);

            GetFriends();
        }
        else
        { 
            // With an error or no session, falls back to reading cloud data; the bool it returns
            // is not used here.
            GetCloudData();
        }
    }

    public static void CheckLinkedAccount()
    {
        if (s_checkAccountDone)
            return;

        s_checkAccountDone = true;

        NetworkWrapper.Instance.SetFacebookID(FB.UserId);
    }

    /// <summary>
    /// Returns false when the IOSNativeListener object or component is missing, otherwise the
    /// result of ReadCloudDatas.
    /// </summary>
    public static bool GetCloudData()
    {
        GameObject listener = GameObject.Find("IOSNativeListener");

        if (listener != null)
        {
            IOSNativeListener comp = listener.GetComponent<IOSNativeListener>();
            if (comp != null)
            {
               return comp.ReadCloudDatas();
            }
        }

        return false;
    }

    private static void ValidateLinkAccount()
    {
        // Confirm action of the link popups; sends the current Facebook user id to the server.
        NetworkWrapper.Instance.SetFacebookID(FB.UserId);
    }

    private static void OnGetFacebookLinkedAccount(HttpServiceJSONCall.ConnectionState connectionState, JSONNode jsonNode)
    {
        if (connectionState.Status == HttpServiceJSONCall.ConnectionStateStatus.Error)
        {
            // A 422 error offers the link popup only when a local pseudo exists; every other error
            // is dropped silently.
            if (connectionState.StatusCode == 422)
            {
                if (!string.IsNullOrEmpty(GameTools.GetPlayerPseudo()))
                {
                    NetworkWrapper.Instance.StartCoroutine(GenericPopup.CreatePopup("Warning", "Account_1", GenericPopup.PopupType.YesNo, ValidateLinkAccount, null, null, 1f, new string[] { GameTools.GetPlayerPseudo() }, null));
                }
            }

            return;
        }

        // Status 0 carries an existing account's name, hash and color; the popup appears only when
        // that name differs from the local pseudo.
        if (jsonNode["status"].AsInt == 0)
        {
            s_name = jsonNode["name"];
            s_hash = jsonNode["security_hash"];
            s_colorID = jsonNode["color"].AsInt;

            if (s_name != GameTools.GetPlayerPseudo())
            {
                // With no local pseudo the bare key goes to the popup; otherwise both translated
                // texts get the server name filled in and are joined by a newline.
                string message = "Account_2";

                //J'ai déjà un compte
                if (!string.IsNullOrEmpty(GameTools.GetPlayerPseudo()))
                {
                    List<string> parameters = new List<string>();
                    parameters.Add(s_name);

                    message = TranslationBase.Instance.GetTranslationFor("Account_2");
                    message = UILabelParameters.GetParameterText(message, parameters);

                    string message2 = TranslationBase.Instance.GetTranslationFor("Account_3");
                    message2 = UILabelParameters.GetParameterText(message2, parameters);

                    message = message + "\n" + message2;
                }

                NetworkWrapper.Instance.StartCoroutine(GenericPopup.CreatePopup("Warning", message, GenericPopup.PopupType.YesNo, GetOldFacebookAccount, null, null, 1f, new string[] { s_name }, null));
            }
        }
        else
        {
            UnityEngine.Logger.LogError("OnGetFacebookLinkedAccount ERROR ", LogLevel.Error, "Facebook");
            NetworkWrapper.Instance.StartCoroutine(GenericPopup.CreatePopup("Warning", "Account_1", GenericPopup.PopupType.YesNo, ValidateLinkAccount, null, null, 1f, new string[] { GameTools.GetPlayerPseudo() }, null));
        }
    }

    private static void GetOldFacebookAccount()
    {
        // Replaces the local identity with the server account's, then destroys the network
        // singleton and reloads Splash so the game restarts with these values.
        Color color = ColorTool.GetColorFromIndex(s_colorID);
        PlayerPrefsX.SetColor("PlayerColor", color);
        PlayerPrefs.SetString("Hash", s_hash);
        PlayerPrefs.SetString("Login", s_name);

        UnityEngine.Object.DestroyImmediate(NetworkWrapper.Instance.gameObject);
        Application.LoadLevel("Splash");
    }

    private static void GetFriendsCallback(FBResult result)
    {
        // Listeners are told even on failure, and in that case the previous list is kept.
        if (string.IsNullOrEmpty(result.Error))
        {
            PopulateFriendIds(result.Text);
        }

        if (OnGetFriendsComplete != null)
        {
            OnGetFriendsComplete();
        }
    }

    private static void PopulateFriendIds(string response)
    {
        // Rebuilds rather than merges; two entries under "data" leave exactly two FACEBOOK
        // friends.
        s_friendIds.Clear();

        List<object> data = DeserializeJSONFriends(response);
        foreach (Dictionary<string, object> current in data)
        {
            s_friendIds.Add(new SocialFriend("FACEBOOK", (string)current["id"]));
            Debug.Log("FRIEND RECIEVED : " + (string)current["id"]);
        }

        GameObject socialManager = GameObject.Find("SocialManager");
        if (socialManager != null)
        {
            SocialManager com = socialManager.GetComponent<SocialManager>();
            if (com != null)
            {
                com.AddFriend(s_friendIds);
            }
        }
    }

    private static List<object> DeserializeJSONFriends(string response)
    {
        // Returns the response's "data" array, or an empty list when that key is missing.
        Dictionary<string, object> dictionary = Json.Deserialize(response) as Dictionary<string, object>;
        object obj;
        List<object> result = new List<object>();
        if (dictionary.TryGetValue("data", out obj))
        {
            result = (List<object>)obj;
        }
        return result;
    }

    internal static void CallLogOut()
    {
        if (OnLogOut != null)
        {
            OnLogOut();
        }
    }
}
