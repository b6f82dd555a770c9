using UnityEngine;

/// <summary>
/// Runs a battle: its phase, the mercenaries lost, and its end.
/// </summary>
public class ClassicGameplay : MonoBehaviour
{
    public enum GameState
    {
        Starting,
        Playing,
        GameOver
    }

    public static ClassicGameplay Instance;

    public GameState State;
    public int MercenaryLost;

    /// <summary>
    /// Whether the medals and prisoners were settled, and as a victory or not.
    /// </summary>
    public bool MedalsSettled;
    public bool Victory;

    void Awake()
    {
        Instance = this;
    }

    void OnDestroy()
    {
        Instance = null;
    }

    public void SetMedalsAndPrisonners(bool victory)
    {
        MedalsSettled = true;
        Victory = victory;
    }

    public void GameOver()
    {
        State = GameState.GameOver;
    }
}
