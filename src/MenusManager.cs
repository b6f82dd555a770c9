/// <summary>
/// Whether a menu or a drag owns the input now; it lets go once the pointer is up.
/// </summary>
public class MenusManager
{
    public static readonly MenusManager Instance = new MenusManager();

    public bool IsUsed;

    public void Update()
    {
        if (IsUsed && !InputsManager.Instance.InputScreen0.IsDown)
        {
            IsUsed = false;
        }
    }
}
