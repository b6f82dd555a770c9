/// <summary>
/// One part of a boss; its name is a translation key.
/// </summary>
public class BossPart
{
    public string Name;
}
