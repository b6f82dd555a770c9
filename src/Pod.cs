/// <summary>
/// The pods that upgrade a boss's parts.
/// </summary>
public class Pod
{
    public enum UpgradeId
    {
        None,
        Damage,
        Range,
        Rate
    }
}
