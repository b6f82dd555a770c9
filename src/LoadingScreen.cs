/// <summary>
/// Loads a scene behind the loading screen.
/// </summary>
public static class LoadingScreen
{
    public static void LoadLevel(string scene)
    {
        ScenesManager.LoadLevel(scene);
    }
}
