// Stand-in for the Facebook SDK for Unity (FB): a sign-in service. Signed out, with no user, until the host's
// or a test's own SetUser call gives one; then Login signs that user in and each call answers from that user.
using System.Collections.Generic;
using System.Linq;
using Facebook;

public static class FB
{
    private static string s_userId;
    private static string s_token;
    private static List<string> s_friends = new List<string>();
    private static bool s_closeNextDialog;

    public static bool IsInitialized { get; private set; }

    public static bool IsLoggedIn { get; private set; }

    public static string UserId
    {
        get { return IsLoggedIn ? s_userId : string.Empty; }
    }

    public static string AccessToken
    {
        get { return IsLoggedIn ? s_token : string.Empty; }
    }

    /// <summary>
    /// Host API: the user who signs in at the next Login, with their friends' ids (null: no user).
    /// </summary>
    public static void SetUser(string userId, string accessToken, params string[] friendIds)
    {
        s_userId = userId;
        s_token = accessToken;
        s_friends = friendIds.ToList();
        IsLoggedIn = false;
        s_closeNextDialog = false;
    }

    /// <summary>
    /// Host API: the user closes the next request dialog without sending it.
    /// </summary>
    public static void CloseNextDialog()
    {
        s_closeNextDialog = true;
    }

    /// <summary>
    /// What the Graph API tells a server about an access token: the id of the user it was given to.
    /// </summary>
    public static string UserIdOf(string accessToken)
    {
        return IsLoggedIn && accessToken == s_token ? s_userId : null;
    }

    public static void Init(InitDelegate onInitComplete, HideUnityDelegate onHideUnity = null, string authResponse = null)
    {
        IsInitialized = true;
        onInitComplete();
    }

    public static void Login(string scope = "", FacebookDelegate callback = null)
    {
        IsLoggedIn = s_userId != null;
        callback(new FBResult(IsLoggedIn ? "{\"access_token\":\"" + s_token + "\"}" : string.Empty, IsLoggedIn ? null : "User cancelled login"));
    }

    public static void Logout()
    {
        IsLoggedIn = false;
    }

    public static void API(string query, HttpMethod method, FacebookDelegate callback = null, Dictionary<string, string> formData = null)
    {
        callback(IsLoggedIn ? new FBResult("{\"data\":[" + string.Join(",", s_friends.Select(id => "{\"id\":\"" + id + "\"}")) + "]}", null) : new FBResult(string.Empty, "Not logged in"));
    }

    /// <summary>
    /// The request dialog: the user sends it to all their friends, or closes it unsent when told to.
    /// </summary>
    public static void AppRequest(string message, OGActionType actionType, string objectId, string[] to, string data = "", string title = "", FacebookDelegate callback = null)
    {
        if (s_closeNextDialog)
        {
            s_closeNextDialog = false;
            callback(new FBResult("{\"cancelled\":true}", null));
            return;
        }
        callback(new FBResult("{\"request\":\"1\",\"to\":[" + string.Join(",", s_friends.Select(id => "\"" + id + "\"")) + "]}", null));
    }
}
