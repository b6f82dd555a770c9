/// <summary>
/// A helicopter that sprays paint; mercenaries never target it.
/// </summary>
public class HeliPigment : Unit
{
}
