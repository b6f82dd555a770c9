/// <summary>
/// The kind of a daily quest's reward.
/// </summary>
public enum DailyRewardType
{
    XP,
    SOFT,
    HARD,
    CARD
}
