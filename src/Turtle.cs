/// <summary>
/// A shielded unit of a turtle squad, standing in one of its lines; a bomb gets in only where the line is
/// open.
/// </summary>
public class Turtle : Unit
{
    public int Line;
    public bool Opened;

    public TurtleSquad TurtleSquad
    {
        get { return (TurtleSquad)Squad; }
    }
}
