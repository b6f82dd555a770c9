using System.Linq;

/// <summary>
/// A squad of turtles in lines.
/// </summary>
public class TurtleSquad : Squad
{
    public TurtleSquad(int team) : base(team)
    {
    }

    /// <summary>
    /// The first turtle of the lowest open line, or null when every line is closed.
    /// </summary>
    public Turtle GetFirstLineOpened()
    {
        return Units.OfType<Turtle>().Where(turtle => turtle.Opened && !turtle.IsDead).OrderBy(turtle => turtle.Line).FirstOrDefault();
    }
}
