using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// One territory of the building map: its tiles (area > tile parent > tile), their locks, and the cost of
/// the items placed on them against the area's limit.
/// </summary>
public class AreaBehavior : MonoBehaviour
{
    public int AreaId;
    public int SubId;
    public GameObject LocksParent;
    public List<int> UnlockedTiles = new List<int>();
    public int MaxCost;
    public UILabel CostLabel;

    private int m_cost;

    public IEnumerable<TileMacro> Tiles
    {
        get { return GetComponentsInChildren<TileMacro>(true); }
    }

    /// <summary>
    /// The cost of the items on the tiles, plus extraCost (an item being dragged over the area), shown as
    /// "cost/limit", in red when over the limit.
    /// </summary>
    public void UpdateCost(int extraCost = 0)
    {
        m_cost = extraCost + Tiles.SelectMany(tile => tile.GetItems()).Sum(item => item.ItemInfos.GetCost() * item.CountValue);
        CostLabel.text = m_cost + "/" + MaxCost;
        CostLabel.color = IsCostValid() ? Color.white : Color.red;
    }

    public bool IsCostValid()
    {
        return m_cost <= MaxCost;
    }

    /// <summary>
    /// Lays the items on the area's tiles out again.
    /// </summary>
    public void CreateTraining()
    {
        foreach (TileItem item in Tiles.SelectMany(tile => tile.GetItems()))
        {
            item.transform.localPosition = Vector3.zero;
            item.SetDepth();
        }
    }

    /// <summary>
    /// Shows the area's cost.
    /// </summary>
    public void CreateCostSprite()
    {
        CostLabel.gameObject.SetActive(true);
        UpdateCost();
    }
}
