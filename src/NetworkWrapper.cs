/*
 * Sends each named server method as one WWWRequest whose parameters are key/value pairs; calls
 * made for the current player add the login and hash read from GameTools at the moment of the
 * call. Send turns the request's error flag and error text into a ConnectionState, hands it with
 * the node to the callback when there is one, and then decides whether to resend.
 */
using System;
using System.Collections.Generic;
using HttpServiceJSONCall;
using SimpleJSON;
using UnityEngine;

/// <summary>
/// The game's calls to its server. Each call is one WWWRequest; its answer reaches the callback with the
/// call's state, and a call that got no HTTP answer (StatusCode 0) is sent once more unless the callback set
/// CancelRetry. It survives scene loads and hosts the coroutines of code that has no behaviour of its own.
/// </summary>
public class NetworkWrapper : MonoBehaviour
{
    public static NetworkWrapper Instance;

    void Awake()
    {
        Instance = this;
        DontDestroyOnLoad(gameObject);
    }

    public void OldCreateAccount(string name, int colorIndex, Action<ConnectionState, JSONNode> callback)
    {
        // Unlike FinalizeAccount, this sends no login or hash, only the name and color.
        Send("CreateAccount", callback, Param("name", name), Param("color", colorIndex));
    }

    public void FinalizeAccount(string name, int colorIndex, Action<ConnectionState, JSONNode> callback)
    {
        Send("FinalizeAccount", callback, Login(), Hash(), Param("name", name), Param("color", colorIndex));
    }

    public void GetPlayer(string login, Action<ConnectionState, JSONNode> callback)
    {
        Send("GetPlayer", callback, Param("name", login));
    }

    public void GetFacebookLinkedAccount(string accessToken, Action<ConnectionState, JSONNode> callback)
    {
        Send("GetFacebookLinkedAccount", callback, Param("token", accessToken));
    }

    public void GetGPGLinkedAccount(string idToken, Action<ConnectionState, JSONNode> callback)
    {
        Send("GetGPGLinkedAccount", callback, Param("token", idToken));
    }

    public void SetFacebookID(string fbUserId)
    {
        Send("SetFacebookID", null, Login(), Hash(), Param("id", fbUserId));
    }

    public void SetGooglePlayGamesID(string id)
    {
        Send("SetGooglePlayGamesID", null, Login(), Hash(), Param("id", id));
    }

    public void InviteFriends(int count, Action<ConnectionState, JSONNode> callback)
    {
        Send("InviteFriends", callback, Login(), Hash(), Param("count", count));
    }

    public void SetPlayerData(string name, string hash, string key, int value)
    {
        // Login and hash come from the arguments here, not from the current player.
        Send("SetPlayerData", null, Param("login", name), Param("hash", hash), Param("key", key), Param("value", value));
    }

    public void UpdatePlayerMoney(int amount)
    {
        Send("UpdatePlayerMoney", null, Login(), Hash(), Param("amount", amount));
    }

    public void Buy(List<int> itemIds, Action<ConnectionState, JSONNode> callback)
    {
        // The ids are joined with commas, so [3, 7] is sent as "3,7", and an empty list is sent as
        // an empty string.
        Send("Buy", callback, Login(), Hash(), Param("items", string.Join(",", itemIds)));
    }

    private static KeyValuePair<string, object> Param(string key, object value)
    {
        return new KeyValuePair<string, object>(key, value);
    }

    private static KeyValuePair<string, object> Login()
    {
        return Param("login", GameTools.GetPlayerPseudo());
    }

    private static KeyValuePair<string, object> Hash()
    {
        return Param("hash", GameTools.GetPlayerHash());
    }

    private void Send(string method, Action<ConnectionState, JSONNode> callback, params KeyValuePair<string, object>[] parameters)
    {
        // Every public call comes through here, so each may be resent once.
        Send(method, callback, true, parameters);
    }

    private void Send(string method, Action<ConnectionState, JSONNode> callback, bool retry, KeyValuePair<string, object>[] parameters)
    {
        new WWWRequest().ExecuteRequest(method, (error, node) =>
        {
            ConnectionState state = new ConnectionState();
            state.Status = error ? ConnectionStateStatus.Error : ConnectionStateStatus.Success;
            // For "404 Not Found" the code is 404; text whose first word is not a number leaves
            // StatusCode at 0, which counts as no HTTP answer and allows the resend.
            if (error && node != null)
            {
                // The node holds WWW.error, "<code> <reason>".
                int.TryParse(node.Value.Split(' ')[0], out state.StatusCode);
            }
            if (callback != null)
            {
                // The callback runs before the resend check, so it sees each failed attempt and
                // can set state.CancelRetry to stop the resend.
                callback(state, node);
            }
            if (error && retry && state.StatusCode == 0 && !state.CancelRetry)
            {
                // Retry is false here, so if this second attempt fails it is not sent again; the
                // same callback gets its result.
                Send(method, callback, false, parameters);
            }
        }, parameters);
    }
}
