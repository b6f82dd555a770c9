using System.Collections.Generic;

/// <summary>
/// The difficulty picker of a territory: the preview area of each difficulty while it is open.
/// </summary>
public class TerritoryDifficultySelector
{
    /// <summary>
    /// Set while the picker closes: difficulties take no click.
    /// </summary>
    public static bool DisableClick;

    public static Dictionary<int, AreaBehavior> CurrentEditedArea = new Dictionary<int, AreaBehavior>();
}
