/// <summary>
/// The history recorded for the current battle.
/// </summary>
class GameHistoriesManager
{
    public static readonly GameHistoriesManager Instance = new GameHistoriesManager();

    private GameHistory m_current = new GameHistory();

    public GameHistory GetCurentHistory()
    {
        return m_current;
    }

    /// <summary>
    /// Starts the history of a new battle.
    /// </summary>
    public void StartNewHistory()
    {
        m_current = new GameHistory();
        m_current.StartRecord();
    }

    public void AddMercenaryDeath()
    {
        m_current.AddAction(new GameAction { ActionType = GameAction.GameActionType.MercenaryDeath, Value = 1 });
    }
}
