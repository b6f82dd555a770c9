using System.Collections.Generic;
using System.Linq;

/// <summary>
/// The squads of a battle, by team (0 is the attacking player), and the sprite batch their soldiers draw in.
/// </summary>
public class SoldiersManager
{
    public class BatchInfos
    {
        public readonly SpriteManager SpriteBatch = new SpriteManager();
    }

    public static SoldiersManager Instance = new SoldiersManager();

    public readonly BatchInfos SpriteBatchInfos = new BatchInfos();
    public readonly List<Squad> Squads = new List<Squad>();

    public IEnumerable<Squad> GetSquads(int team)
    {
        return Squads.Where(squad => squad.Team == team).ToList();
    }

    public IEnumerable<Squad> GetSquadEnemies()
    {
        return Squads.Where(squad => squad.Team != 0).ToList();
    }

    public void AddSquad(Squad squad)
    {
        Squads.Add(squad);
    }
}
