using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The player's map: its areas.
/// </summary>
public class MacroLevelCommon : MonoBehaviour
{
    public static MacroLevelCommon Instance;

    public List<AreaBehavior> Areas = new List<AreaBehavior>();

    void Awake()
    {
        Instance = this;
    }
}
