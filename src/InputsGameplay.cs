/// <summary>
/// The battle's input: it may be locked while a sequence plays.
/// </summary>
public class InputsGameplay
{
    public bool CanMove = true;
}
