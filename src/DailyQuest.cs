/// <summary>
/// A daily quest: its target, its reward and where it stands, from the progress DailyQuestSingleton keeps.
/// </summary>
public class DailyQuest
{
    public string ID;
    public int QuestColor = -1;
    public DailyRewardType DailyRewardType;
    public int rewardCount;
    public int TresholdValue;

    private bool m_collected;

    /// <summary>
    /// Completed once collected, Unlocked once the progress reaches a target, else Locked.
    /// </summary>
    public SuccesState State
    {
        get
        {
            if (m_collected)
            {
                return SuccesState.Completed;
            }
            return TresholdValue > 0 && GetCurrentValue() >= TresholdValue ? SuccesState.Unlocked : SuccesState.Locked;
        }
    }

    public int GetCurrentValue()
    {
        int value;
        DailyQuestSingleton.Instance.Progress.TryGetValue(ID, out value);
        return value;
    }

    public void OnCollectReward()
    {
        m_collected = true;
    }
}
