// Stand-in for the game's server: an HttpListener on 127.0.0.1 at a free port. Each request's method is the
// last part of its path and its body is q= and the escaped, encrypted JSON of its parameters; each answer is
// encrypted JSON computed from the accounts it keeps in memory, or 422 when there is nothing to answer.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using GooglePlayGames;
using SimpleJSON;

public class GameServer : IDisposable
{
    private const int InvitesPerAccount = 10;

    private readonly HttpListener m_listener = new HttpListener();
    private readonly List<Account> m_accounts = new List<Account>();
    private readonly HashSet<string> m_banned = new HashSet<string>();

    public GameServer()
    {
        TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
        probe.Start();
        int port = ((IPEndPoint)probe.LocalEndpoint).Port;
        probe.Stop();
        Url = "http://127.0.0.1:" + port + "/";
        m_listener.Prefixes.Add(Url);
        m_listener.Start();
        new Thread(Listen) { IsBackground = true }.Start();
    }

    public string Url { get; private set; }

    public Account FindAccount(string name)
    {
        lock (m_accounts)
        {
            return m_accounts.FirstOrDefault(a => a.Name == name);
        }
    }

    /// <summary>
    /// What the game's moderators do: that name can no longer be taken.
    /// </summary>
    public void Ban(string name)
    {
        m_banned.Add(name);
    }

    public void Dispose()
    {
        m_listener.Close();
    }

    private void Listen()
    {
        while (m_listener.IsListening)
        {
            HttpListenerContext context;
            try
            {
                context = m_listener.GetContext();
            }
            catch (Exception)
            {
                return;
            }
            string body = new StreamReader(context.Request.InputStream).ReadToEnd();
            JSONNode request = JSON.Parse(EncryptionTool.AES_decrypt(WebUtility.UrlDecode(body.Substring("q=".Length))));
            JSONNode answer;
            lock (m_accounts)
            {
                answer = Answer(context.Request.Url.Segments.Last(), request);
            }
            byte[] bytes = Encoding.UTF8.GetBytes(answer != null ? EncryptionTool.AES_encrypt(answer.ToString()) : string.Empty);
            context.Response.StatusCode = answer != null ? 200 : 422;
            context.Response.OutputStream.Write(bytes, 0, bytes.Length);
            context.Response.Close();
        }
    }

    private JSONNode Answer(string method, JSONNode request)
    {
        if (method == "CreateAccount")
        {
            return CreateAccount(request);
        }
        if (method == "GetPlayer")
        {
            Account player = FindAccount(request["name"]);
            return player != null ? player.Profile : null;
        }
        if (method == "GetFacebookLinkedAccount")
        {
            return Linked(m_accounts.FirstOrDefault(a => a.FacebookId != null && a.FacebookId == FB.UserIdOf(request["token"])));
        }
        if (method == "GetGPGLinkedAccount")
        {
            return Linked(m_accounts.FirstOrDefault(a => a.GooglePlayGamesId != null && a.GooglePlayGamesId == PlayGamesPlatform.UserIdOf(request["token"])));
        }
        Account account = FindAccount(request["login"]);
        if (account == null || account.Hash != (string)request["hash"])
        {
            return method == "FinalizeAccount" ? Refusal("LOGINUNKNOWN") : null;
        }
        switch (method)
        {
            case "FinalizeAccount":
                return FinalizeAccount(account, request);
            case "SetFacebookID":
                account.FacebookId = request["id"];
                break;
            case "SetGooglePlayGamesID":
                account.GooglePlayGamesId = request["id"];
                break;
            case "InviteFriends":
                return InviteFriends(account, request["count"].AsInt);
            case "SetPlayerData":
                account.Profile[request["key"].Value.ToLowerInvariant()].AsInt = request["value"].AsInt;
                break;
            case "UpdatePlayerMoney":
                account.Profile["money"].AsInt = account.Money + request["amount"].AsInt;
                break;
            case "Buy":
                account.Items.AddRange(request["items"].Value.Split(',').Select(int.Parse));
                break;
            default:
                return null;
        }
        return Status("0");
    }

    private JSONNode CreateAccount(JSONNode request)
    {
        JSONNode refusal = CheckName(request["name"]);
        if (refusal != null)
        {
            return refusal;
        }
        Account account = new Account();
        account.Hash = Guid.NewGuid().ToString("N");
        account.Profile["id"].AsInt = m_accounts.Count + 1;
        account.Profile["name"] = request["name"];
        account.Profile["color"].AsInt = request["color"].AsInt;
        account.Profile["invite_remaining"].AsInt = InvitesPerAccount;
        m_accounts.Add(account);
        JSONNode answer = Status("0");
        answer["security_hash"] = account.Hash;
        answer["id"].AsInt = account.Profile["id"].AsInt;
        return answer;
    }

    private JSONNode FinalizeAccount(Account account, JSONNode request)
    {
        JSONNode refusal = (string)request["name"] != account.Name ? CheckName(request["name"]) : null;
        if (refusal != null)
        {
            return refusal;
        }
        account.Profile["name"] = request["name"];
        account.Profile["color"].AsInt = request["color"].AsInt;
        JSONNode answer = Status("0");
        answer["security_hash"] = account.Hash;
        return answer;
    }

    /// <summary>
    /// The same rules as the game's: 2 to 13 characters, no dot or space; a banned or taken name is refused.
    /// </summary>
    private JSONNode CheckName(string name)
    {
        if (name == null || name.Length < 2 || name.Length > 13 || name.Contains(".") || name.Contains(" "))
        {
            return Refusal("LOGINBADFORMAT");
        }
        if (m_banned.Contains(name))
        {
            return Refusal("LOGINBAN");
        }
        return FindAccount(name) != null ? Refusal("LOGINUSED") : null;
    }

    /// <summary>
    /// Invites cost the account its remaining invites; "won" counts the players who joined since the previous
    /// report, when there was one, and linked their Facebook account.
    /// </summary>
    private JSONNode InviteFriends(Account account, int count)
    {
        account.Profile["invite_remaining"].AsInt = account.Profile["invite_remaining"].AsInt - count;
        int won = account.LastInviteMark < 0 ? 0 : m_accounts.Count(a => a != account && a.FacebookId != null && a.Profile["id"].AsInt > account.LastInviteMark);
        account.LastInviteMark = m_accounts.Count;
        JSONNode answer = Status("0");
        answer["won"].AsInt = won;
        return answer;
    }

    private static JSONNode Linked(Account account)
    {
        if (account == null)
        {
            return null;
        }
        JSONNode answer = Status("0");
        answer["name"] = account.Name;
        answer["security_hash"] = account.Hash;
        answer["color"].AsInt = account.Profile["color"].AsInt;
        return answer;
    }

    private static JSONNode Refusal(string reason)
    {
        JSONNode answer = Status("1");
        answer["reason"] = reason;
        return answer;
    }

    private static JSONNode Status(string status)
    {
        JSONNode answer = new JSONClass();
        answer["status"] = status;
        return answer;
    }
}
