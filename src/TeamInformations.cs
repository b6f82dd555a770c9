using System.Collections.Generic;

/// <summary>
/// The shared stats of each team of the battle, by team and level.
/// </summary>
public class TeamInformations
{
    public static TeamInformations Instance = new TeamInformations();

    public readonly Dictionary<int, List<TeamInformation>> Levels = new Dictionary<int, List<TeamInformation>>();

    public TeamInformation GetInformation(int team, int level)
    {
        return Levels[team][level];
    }
}
