using System.Linq;
using UnityEngine;

/// <summary>
/// The battle scene's loader: each frame it kills the squads ordered to die and steps every soldier. It
/// also hosts the coroutines of the units, which are not behaviours.
/// </summary>
public class CommonLoader : MonoBehaviour
{
    public enum SpecialItem
    {
        None,
        Bomb,
        Geyser,
        DalleTrap,
        Tesla,
        Bunker,
        Soldiers,
        Canon,
        RotoTank,
        Tank,
        Ruche,
        Sniper,
        Turret,
        Turtle,
        Van
    }

    public static CommonLoader Instance;

    /// <summary>
    /// The items of the level to load, on each of its slots.
    /// </summary>
    public static SpecialItem[] ItemsSet;

    public int DifficultyIndex;

    void Awake()
    {
        Instance = this;
    }

    void Update()
    {
        foreach (Squad squad in SoldiersManager.Instance.Squads.ToArray())
        {
            foreach (Unit unit in squad.Units.ToArray())
            {
                if (squad.KillSquad)
                {
                    unit.Hit(unit.Life);
                }
                if (unit is Soldier)
                {
                    ((Soldier)unit).UpdateInternal(false);
                }
            }
            squad.KillSquad = false;
        }
    }
}
