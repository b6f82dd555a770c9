using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// A group of units of one team, with its mercenary slot and its orders.
/// </summary>
public class Squad
{
    public readonly int Team;
    public readonly List<Unit> Units = new List<Unit>();
    public Unit SpecialUnit;
    public TeamInformation TeamInformation;
    public bool DisableSelection;
    public MacroItemInformationUnit MacroItemInformations;
    public bool DisableShoot;

    /// <summary>
    /// Set to kill every unit of the squad at the next battle frame.
    /// </summary>
    public bool KillSquad;

    public Squad(int team)
    {
        Team = team;
    }

    public int Count
    {
        get { return Units.Count; }
    }

    public Unit FirstUnit
    {
        get { return Units.FirstOrDefault(); }
    }

    public Vector3 CenterOfMass
    {
        get { return Units.Aggregate(Vector3.zero, (sum, unit) => sum + unit.Position) / Mathf.Max(1, Units.Count); }
    }

    public void Add(Unit unit)
    {
        Units.Add(unit);
        unit.Squad = this;
        unit.Team = Team;
    }

    public void Remove(Unit unit)
    {
        Units.Remove(unit);
    }
}
