/// <summary>
/// A team's combat stats.
/// </summary>
public class TeamInformation
{
    public float ShootRange;
    public float ShootRate;
    /// <summary>
    /// Distance per second: Soldier.UpdateInternal moves a soldier at most SoldierSpeed times
    /// Time.deltaTime toward its Destination.
    /// </summary>
    public float SoldierSpeed;
    public int ShootDamage;
    public int ShootAreaDamage;

    public TeamInformation()
    {
    }

    /// <summary>
    /// All five fields are value types, so later changes to either object leave the other alone.
    /// </summary>
    public TeamInformation(TeamInformation other)
    {
        ShootRange = other.ShootRange;
        ShootRate = other.ShootRate;
        SoldierSpeed = other.SoldierSpeed;
        ShootDamage = other.ShootDamage;
        ShootAreaDamage = other.ShootAreaDamage;
    }
}
