using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The player's stats, by id ("AP004", "AA001"...): set or incremented by the game, saved to the server,
/// and told to whoever turns them into achievements. It sits on the object that holds NetworkWrapper.
/// </summary>
public class SuccesManager : MonoBehaviour
{
    public static SuccesManager Instance;

    /// <summary>
    /// Raised once Instance exists.
    /// </summary>
    public static event Action OnSuccessManagerInit;

    public event Action<string, int> OnVarDataSet;
    public event Action<string, int> OnVarDataUpdated;
    public event Action OnVarFlush;

    private readonly Dictionary<string, int> m_vars = new Dictionary<string, int>();

    void Awake()
    {
        Instance = this;
        if (OnSuccessManagerInit != null)
        {
            OnSuccessManagerInit();
        }
    }

    public void SetVarData(string id, int value)
    {
        m_vars[id] = value;
        if (OnVarDataSet != null)
        {
            OnVarDataSet(id, value);
        }
    }

    /// <summary>
    /// Adds to a stat, as the battles do when one is won.
    /// </summary>
    public void UpdateVarData(string id, int amount)
    {
        int value;
        m_vars.TryGetValue(id, out value);
        m_vars[id] = value + amount;
        if (OnVarDataUpdated != null)
        {
            OnVarDataUpdated(id, value + amount);
        }
    }

    /// <summary>
    /// Saves each stat to the server, then, when flush is set, tells the listeners to send what they hold.
    /// </summary>
    public void PushToDataBase(bool flush)
    {
        foreach (KeyValuePair<string, int> stat in m_vars)
        {
            NetworkWrapper.Instance.SetPlayerData(GameTools.GetPlayerPseudo(), GameTools.GetPlayerHash(), stat.Key, stat.Value);
        }
        if (flush && OnVarFlush != null)
        {
            OnVarFlush();
        }
    }
}
