/// <summary>
/// The collection items the player owns.
/// </summary>
public static class CollectionManager
{
    public static bool HasItem(int itemId, bool local)
    {
        return GameTools.Player.Items.Contains(itemId);
    }
}
