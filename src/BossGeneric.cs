/// <summary>
/// A boss, made of parts and upgrades (BossMonoBehavior on its object).
/// </summary>
public class BossGeneric : Unit
{
    public BossMonoBehavior BossMonoBehavior
    {
        get { return GameObject.GetComponent<BossMonoBehavior>(); }
    }
}
