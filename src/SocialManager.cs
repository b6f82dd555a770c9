using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Keeps the player's friends from the social networks.
/// </summary>
public class SocialManager : MonoBehaviour
{
    public readonly List<SocialFriend> Friends = new List<SocialFriend>();

    public void AddFriend(List<SocialFriend> friends)
    {
        Friends.AddRange(friends);
    }
}
