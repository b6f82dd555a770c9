// Part of the stand-in for the game's server: one account, its public profile and what only the server knows.
using System.Collections.Generic;
using SimpleJSON;

public class Account
{
    public readonly JSONClass Profile = new JSONClass();
    public string Hash;
    public string FacebookId;
    public string GooglePlayGamesId;
    public readonly List<int> Items = new List<int>();

    /// <summary>
    /// The last account id counted when the player reported invites (-1 before the first report).
    /// </summary>
    public int LastInviteMark = -1;

    public string Name
    {
        get { return Profile["name"]; }
    }

    public int Money
    {
        get { return Profile["money"].AsInt; }
    }
}
