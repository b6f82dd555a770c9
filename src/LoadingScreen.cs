using UnityEngine;

/// <summary>
/// Loads a scene behind the loading screen.
/// </summary>
public static class LoadingScreen
{
    public static void LoadLevel(string scene)
    {
        Application.LoadLevel(scene);
    }
}
