using System.Collections.Generic;

/// <summary>
/// The progress of the daily quests, by quest id.
/// </summary>
public class DailyQuestSingleton
{
    public static readonly DailyQuestSingleton Instance = new DailyQuestSingleton();

    public readonly Dictionary<string, int> Progress = new Dictionary<string, int>();

    public void PushDailyQuest(string questId, int amount)
    {
        int value;
        Progress.TryGetValue(questId, out value);
        Progress[questId] = value + amount;
    }
}
