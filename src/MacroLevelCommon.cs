using System.Collections.Generic;
using SimpleJSON;
using UnityEngine;

/// <summary>
/// The player's map: its areas.
/// </summary>
public class MacroLevelCommon : MonoBehaviour
{
    public static MacroLevelCommon Instance;

    public List<AreaBehavior> Areas = new List<AreaBehavior>();

    /// <summary>
    /// The area of each territory at each difficulty, as the map builds them.
    /// </summary>
    public List<AreaBehavior> AreaPrefabs = new List<AreaBehavior>();

    void Awake()
    {
        Instance = this;
    }

    public AreaBehavior CreateArea(int areaId, int difficulty, bool hidden)
    {
        AreaBehavior prefab = AreaPrefabs.Find(area => area.AreaId == areaId && area.SubId == difficulty);
        AreaBehavior newArea = ((GameObject)Instantiate(prefab.gameObject)).GetComponent<AreaBehavior>();
        newArea.transform.parent = transform;
        newArea.gameObject.SetActive(!hidden);
        Areas.Add(newArea);
        return newArea;
    }

    public void ReplaceArea(AreaBehavior oldArea, AreaBehavior newArea)
    {
        Areas[Areas.IndexOf(oldArea)] = newArea;
        Destroy(oldArea.gameObject);
    }

    /// <summary>
    /// Writes the map (each area's id and difficulty, and the items on its tiles by tile index) to
    /// PlayerPrefs "Level", where the map is loaded from.
    /// </summary>
    public void SaveLevel(bool immediate)
    {
        JSONArray level = new JSONArray();
        foreach (AreaBehavior area in Areas)
        {
            JSONClass areaNode = new JSONClass();
            areaNode["area"].AsInt = area.AreaId;
            areaNode["difficulty"].AsInt = area.SubId;
            foreach (TileMacro tile in area.Tiles)
            {
                foreach (TileItem item in tile.GetItems())
                {
                    areaNode["tiles"][tile.Index.ToString()].Add(item.ItemInfos.TextureName);
                }
            }
            level.Add(areaNode);
        }
        PlayerPrefs.SetString("Level", level.ToString());
    }
}
