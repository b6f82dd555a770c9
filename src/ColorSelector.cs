/// <summary>
/// The colour picked on the profile-creation screen.
/// </summary>
public class ColorSelector
{
    public static int SelectedColorIndex;
}
