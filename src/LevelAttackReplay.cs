using SimpleJSON;

/// <summary>
/// The replay the LevelAttack scene plays: the report, the attacker and when.
/// </summary>
public class LevelAttackReplay
{
    public static JSONNode ReplaysDescription;
    public static string PlayerAttacker;
    public static int AttackerStep;
    public static string DateParameter;
    public static string DateStr;
}
