using System.Collections.Generic;

/// <summary>
/// The titles a player can wear.
/// </summary>
public class TitlesManager
{
    public class TitleInfos
    {
        public int Id;
        public string Name;
    }

    public static readonly TitlesManager Instance = new TitlesManager();

    public readonly List<TitleInfos> Titles = new List<TitleInfos>();

    /// <summary>
    /// That title, or null when unknown (logged when log is set).
    /// </summary>
    public TitleInfos GetTitle(int id, bool log)
    {
        TitleInfos title = Titles.Find(infos => infos.Id == id);
        if (title == null && log)
        {
            UnityEngine.Logger.LogError("Unknown title " + id);
        }
        return title;
    }
}
