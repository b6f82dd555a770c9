/*
 * Keeps an in-memory log of analytics events: each public method appends one line to Events, the
 * event name followed by its values separated by spaces. StartLoadingScreen and StopLoadingScreen
 * share the two fields below, so a stop reports the type and elapsed real time of the latest
 * start.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The analytics reporter: it records each event it is told, in order, with its values.
/// </summary>
public class Analytics
{
    public enum LoadingScreenType
    {
        StartToCreation,
        CreationToColorMap,
        CreationToDebrief
    }

    public static readonly Analytics Instance = new Analytics();

    public readonly List<string> Events = new List<string>();

    /// <summary>
    /// Only the latest loading screen is kept: a second start overwrites the first, and a stop with
    /// no start reports StartToCreation timed from zero.
    /// </summary>
    private LoadingScreenType m_loadingScreen;
    private float m_loadingStart;

    public void ValidateTraining()
    {
        Record("ValidateTraining");
    }

    public void StartLoadingScreen(LoadingScreenType type)
    {
        m_loadingScreen = type;
        m_loadingStart = Time.realtimeSinceStartup;
        Record("StartLoadingScreen", type);
    }

    public void StopLoadingScreen()
    {
        // Started at 2.0 s and stopped at 3.5 s, CreationToColorMap is logged as
        // "StopLoadingScreen CreationToColorMap 1.5".
        Record("StopLoadingScreen", m_loadingScreen, Time.realtimeSinceStartup - m_loadingStart);
    }

    public void EntersName()
    {
        Record("EntersName");
    }

    public void FacebookConnect()
    {
        Record("FacebookConnect");
    }

    public void TerritoryLevelUp(int areaId, int oldSubId, int newSubId)
    {
        Record("TerritoryLevelUp", areaId, oldSubId, newSubId);
    }

    public void TerritoryObtained(int areaId, int difficulty)
    {
        Record("TerritoryObtained", areaId, difficulty);
    }

    public void MercenaryDeath(int mercenaryIndex, int mapIndex, int difficultyIndex, int progression, string killer)
    {
        Record("MercenaryDeath", mercenaryIndex, mapIndex, difficultyIndex, progression, killer);
    }

    private void Record(string name, params object[] values)
    {
        // TerritoryObtained(3, 2) gives "TerritoryObtained 3 2"; with no values only the name is
        // stored.
        Events.Add(values.Length == 0 ? name : name + " " + string.Join(" ", values));
    }
}
