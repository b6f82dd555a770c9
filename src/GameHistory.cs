/*
 * Keeps the ordered GameAction list of one game and converts it to and from text. AddAction
 * accepts actions only between StartRecord and StopRecord and merges close LoseSoldier events.
 * GatherActions folds together LoseSoldierFromItem events that share a Value2. SaveToText stores
 * each timer normalized against the record start and end times, so StopRecord should have run
 * first. The query methods derive capture-point indexes, a progression value and kill counts per
 * unit looked up in the opponent map.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

class GameHistory {
    List<GameAction> m_actions;
    float m_startTimer = 0;
    float m_endTimer = 0;
    bool m_isRecording = false;
    /// <summary>
    /// Follows the leading count and each action in the text that SaveToText writes and
    /// CreateFromText reads.
    /// </summary>
    const string Separator = "@";

    public GameHistory() {
        m_actions = new List<GameAction>();
    }

    public List<GameAction> Actions { get { return m_actions; } }

    /// <summary>
    /// An index outside 0..Count-1 gives null instead of an exception.
    /// </summary>
    public GameAction GetAction(int index) {

        if (index >= m_actions.Count || index < 0) {
            return null;
        }

        return m_actions[index];
    }

    public int ActionsCount {
        get {
            return m_actions.Count;
        }
    }

    public GameAction LastGameAction {
        get {
            if (m_actions.Count == 0) {
                return null;
            }

            return m_actions[m_actions.Count - 1];
        }
    }

    /// <summary>
    /// Segment 0 holds the count. Empty segments, such as the one after the trailing separator, and
    /// "#" segments are skipped.
    /// </summary>
    public static GameHistory CreateFromText(string description) {
        GameHistory history = new GameHistory();
        string[] actions = description.Split(Separator[0]);
        int len = int.Parse(actions[0]);
        for (int i = 1; i < actions.Length; ++i) {
            if (string.IsNullOrEmpty(actions[i]) || actions[i] == "#") {
                continue;
            }
            GameAction action = GameAction.CreateFromText(actions[i]);
            history.m_actions.Add(action);
        }

        return history;
    }

    public void StartRecord() {
        m_startTimer = Time.time;
        m_isRecording = true;
    }

    public void StopRecord() {
        m_endTimer = Time.time;
        m_isRecording = false;
    }

    /// <summary>
    /// While not recording, actions are dropped. A LoseSoldier action less than 5 s after a
    /// LoseSoldier that is the last entry is added into that entry. For example, 2 lost at t=10 and
    /// 3 at t=13 become one entry of 5 at t=10. The merged entry keeps the first timer, so a chain
    /// keeps merging only while each new action is within 5 s of that first time.
    /// </summary>
    public void AddAction(GameAction action) {
        if (!m_isRecording) {
            return;
        }

        GameAction lastAction = LastGameAction;
        if (lastAction != null &&
            action.IsCumulativeGameAction() &&
            lastAction.ActionType == action.ActionType && (action.Timer - lastAction.Timer) < 5f) {
            lastAction.Value += action.Value;
        } else {
            m_actions.Add(action);
        }
    }

    public int GetFirstCaptureIndex() {
        for (int actionIdx = 0; actionIdx < m_actions.Count; actionIdx++) {
            if (m_actions[actionIdx].ActionType == GameAction.GameActionType.CapturePointStart) {
                return actionIdx;
            }
        }
        return -1;
    }

    public int GetFirstCaptureEndIndex() {
        for (int actionIdx = 0; actionIdx < m_actions.Count; actionIdx++) {
            if (m_actions[actionIdx].ActionType == GameAction.GameActionType.CapturePointEnd) {
                return actionIdx;
            }
        }
        return -1;
    }

    /// <summary>
    /// Searches from the end for a CapturePointStart that comes after the first CapturePointEnd.
    /// With no end, firstCaptureIdx is -1, the whole list is searched and the latest start is
    /// returned.
    /// </summary>
    public int GetSecondCaptureIndex() {
        int firstCaptureIdx = GetFirstCaptureEndIndex();
        for (int actionIdx = m_actions.Count - 1; actionIdx > firstCaptureIdx; actionIdx--) {
            if (m_actions[actionIdx].ActionType == GameAction.GameActionType.CapturePointStart) {
                return actionIdx;
            }
        }
        return -1;
    }

    /// <summary>
    /// Maps capture counts to a fixed progress value: no start 0.25, one start 1.25, one start with
    /// an end 2.25, two or three starts 3.25, more than three 0.25.
    /// </summary>
    public float GetProgression() {
        int captureStart = 0;
        int captureEnd = 0;
        foreach (GameAction action in this.Actions) {
            if (action.ActionType == GameAction.GameActionType.CapturePointStart) {
                captureStart++;
            }
            if (action.ActionType == GameAction.GameActionType.CapturePointEnd) {
                captureEnd++;
            }
        }

        if (captureStart == 0) {
            return 0.25f;
        } else if (captureStart == 1) {
            return (captureEnd == 0) ? 1.25f : 2.25f;
        } else if (captureStart == 2 || captureStart == 3) { 
            return 3.25f;
        } else {
            return 0.25f;
        }
    }

    /// <summary>
    /// Writes the count and "@", then "type value [value2] time@" for each action, with time
    /// normalized to 0..1 and rounded to 2 decimals. For example, one LoseSoldierFromItem with
    /// Value 3 and Value2 7 at the recording midpoint gives "1@4 3 7 0.5@".
    /// </summary>
    public string SaveToText() {
        string ret = m_actions.Count + Separator;
        foreach (GameAction action in this.Actions) {
            double time = System.Math.Round(GetNormalizedTimer(action.Timer), 2);

            ret += ((int)action.ActionType) + " " + action.Value + " ";
            if (action.Value2 != null) {
                ret += action.Value2 + " ";
            }
            ret += time.ToString(System.Globalization.CultureInfo.InvariantCulture) + Separator;
        }

        return ret;
    }

    /// <summary>
    /// For each LoseSoldierFromItem action, adds the values of later ones with an equal Value2 into
    /// it and removes them. The inner loop walks from the end down, so RemoveAt never shifts an
    /// index it has yet to visit.
    /// </summary>
    public void GatherActions() {
        for (int actionIdx = 0; actionIdx < m_actions.Count; ++actionIdx) {
            GameAction action = m_actions[actionIdx];
            if (action.ActionType != GameAction.GameActionType.LoseSoldierFromItem) {
                continue;
            }

            for (int otherActionIdx = m_actions.Count - 1; otherActionIdx > actionIdx; --otherActionIdx) {
                GameAction otherAction = m_actions[otherActionIdx];
                if (otherAction.ActionType != GameAction.GameActionType.LoseSoldierFromItem) {
                    continue;
                }
                if (action.Value2 == otherAction.Value2) {
                    action.Value += otherAction.Value;
                    m_actions.RemoveAt(otherActionIdx);
                }
            }
        }
    }

    /// <summary>
    /// Mathf.InverseLerp clamps the result to 0..1 and returns 0 when the start and end timers are
    /// equal.
    /// </summary>
    float GetNormalizedTimer(float time) {
        return Mathf.InverseLerp(m_startTimer, m_endTimer, time);
    }

    /// <summary>
    /// Value2 of each LoseSoldierFromItem action is a ground index whose unit id is read from the
    /// attacked opponent map. Kills are summed per unit id and sorted with the highest count first.
    /// Value2.Value throws if such an action has no Value2.
    /// </summary>
    List<KeyValuePair<int, int>> CreateDeadlyUnitDictionnary() {
        Dictionary<int, int> killCounter = new Dictionary<int, int>();

        foreach (GameAction action in m_actions) {
            if (action.ActionType == GameAction.GameActionType.LoseSoldierFromItem) {
                int groundId = (action.Value2.Value);
                int units = LevelAttack.OpponentMapDescription.GetItemAt(LevelAttack.CurrentMapToAttackSelected, groundId);
                if (!killCounter.ContainsKey(units)) {
                    killCounter.Add(units, 0);
                }
                killCounter[units] += action.Value;
            }
        }

        List<KeyValuePair<int, int>> killList = killCounter.ToList();
        killList.Sort((firstPair, nextPair) => {
            return nextPair.Value.CompareTo(firstPair.Value);
        });
        return killList;
    }

    internal SimpleJSON.JSONNode GetDangerousUnits() {
        SimpleJSON.JSONArray toReturn = new SimpleJSON.JSONArray();
        List<KeyValuePair<int, int>> killList = CreateDeadlyUnitDictionnary();
        // Walking the descending list backward makes the array run from fewest kills to most.
        for (int i = killList.Count - 1; i >= 0; --i) {
            SimpleJSON.JSONClass pair = new SimpleJSON.JSONClass();
            pair.Add("unit_id", new SimpleJSON.JSONData(killList[i].Key));
            pair.Add("kills", new SimpleJSON.JSONData(killList[i].Value));
            toReturn.Add(pair);
        }
        return toReturn;
    }

    public int GetDeadliestUnitID() {
        SimpleJSON.JSONArray toReturn = new SimpleJSON.JSONArray();
        List<KeyValuePair<int, int>> killList = CreateDeadlyUnitDictionnary();
        for (int i = killList.Count - 1; i >= 0; --i) {
            SimpleJSON.JSONClass pair = new SimpleJSON.JSONClass();
            pair.Add("unit_id", new SimpleJSON.JSONData(killList[i].Key));
            pair.Add("kills", new SimpleJSON.JSONData(killList[i].Value));
            toReturn.Add(pair);
        }
        // The list is sorted highest first, so index 0 is the unit with the most kills. The result
        // is -1 when no item caused losses.
        if (killList.Count > 0) {
            return killList[0].Key;
        }
        return -1;
    }
}
