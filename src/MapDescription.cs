using System.Collections.Generic;

/// <summary>
/// What stands on the ground slots of a player's maps: item ids by map and ground id.
/// </summary>
public class MapDescription
{
    private readonly Dictionary<int, Dictionary<int, int>> m_items = new Dictionary<int, Dictionary<int, int>>();

    public void SetItemAt(int map, int groundId, int itemId)
    {
        if (!m_items.ContainsKey(map))
        {
            m_items.Add(map, new Dictionary<int, int>());
        }
        m_items[map][groundId] = itemId;
    }

    /// <summary>
    /// The item on that ground slot, or -1 when the slot is empty.
    /// </summary>
    public int GetItemAt(int map, int groundId)
    {
        int itemId;
        if (m_items.ContainsKey(map) && m_items[map].TryGetValue(groundId, out itemId))
        {
            return itemId;
        }
        return -1;
    }
}
