using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Opens a territory's difficulty picker, next to its validate and cancel buttons: the title, the stars of
/// the current difficulty and the area being edited.
/// </summary>
public class ShowDifficultySelector : MonoBehaviour
{
    /// <summary>
    /// The area's difficulty before the picker opened.
    /// </summary>
    public static int CurrentDifficulty;
    public static GameObject LabelTitle;
    public static AreaBehavior CurrentArea;

    public GameObject Picker;
    public List<GameObject> CurrentDifficultyStars = new List<GameObject>();

    /// <summary>
    /// Every area shows its cost again.
    /// </summary>
    public static void ShowAllCosts()
    {
        foreach (AreaBehavior area in MacroLevelCommon.Instance.Areas)
        {
            area.CostLabel.gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// Closes the picker.
    /// </summary>
    public void Reset()
    {
        Picker.SetActive(false);
    }

    /// <summary>
    /// The previewed area changes from one difficulty's to another's.
    /// </summary>
    public void OnChangeSelection(AreaBehavior from, AreaBehavior to, TerritoryInfos infos, bool immediate)
    {
        from.gameObject.SetActive(false);
        to.gameObject.SetActive(true);
        to.SubId = infos.Difficulty;
    }
}
