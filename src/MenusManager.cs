/// <summary>
/// Whether a menu or a drag owns the input now; it lets go once the pointer is up.
/// </summary>
public class MenusManager
{
    private static MenusManager s_instance;

    public bool IsUsed;

    public static MenusManager Instance
    {
        get
        {
            if (s_instance == null)
            {
                s_instance = new MenusManager();
            }
            return s_instance;
        }
    }

    public void Update()
    {
        if (IsUsed && !InputsManager.Instance.InputScreen0.IsDown)
        {
            IsUsed = false;
        }
    }
}
