/// <summary>
/// What the "VersusScene" scene shows, and the scene it loads afterwards.
/// </summary>
public class VersusScene
{
    public static int VersusToLoad;
    public static string SceneToLoad;
}
