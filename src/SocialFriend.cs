/// <summary>
/// A friend's id on a social network.
/// </summary>
public class SocialFriend
{
    public string Provider;
    public string Id;

    public SocialFriend(string provider, string id)
    {
        Provider = provider;
        Id = id;
    }
}
