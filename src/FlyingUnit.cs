/// <summary>
/// A unit in the air; ground targeting skips it.
/// </summary>
public class FlyingUnit : Unit
{
}
