using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Keeps the player's friends from the social networks.
/// </summary>
public class SocialManager : MonoBehaviour
{
    public readonly List<SocialFriend> Friends = new List<SocialFriend>();

    /// <summary>
    /// Adds the friends not kept yet: a network's list fetched again adds nobody twice.
    /// </summary>
    public void AddFriend(List<SocialFriend> friends)
    {
        foreach (SocialFriend friend in friends)
        {
            if (!Friends.Exists(kept => kept.Provider == friend.Provider && kept.Id == friend.Id))
            {
                Friends.Add(friend);
            }
        }
    }
}
