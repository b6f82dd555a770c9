using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The catalogue of the items a player places on their map.
/// </summary>
public class MacroItemInfos : MonoBehaviour
{
    public static MacroItemInfos Instance;

    public List<ItemInfos> Items = new List<ItemInfos>();

    void Awake()
    {
        Instance = this;
    }

    public ItemInfos GetItemFromIndex(int index)
    {
        return Items[index];
    }
}
