using UnityEngine;

/// <summary>
/// The game's scene changes: the scene left last, for "back".
/// </summary>
public class ScenesManager
{
    public static string LastScene;

    /// <summary>
    /// Set to initialise the next scene as a fresh one, as a replay needs.
    /// </summary>
    public static bool ForcedAwake;

    /// <summary>
    /// Leaves this scene for that one, remembering this one.
    /// </summary>
    public static void LoadLevel(string scene)
    {
        LastScene = Application.loadedLevelName;
        Application.LoadLevel(scene);
    }

    /// <summary>
    /// Loads a battle level without the versus screen.
    /// </summary>
    public static void LoadMicroLevel(string scene)
    {
        LoadLevel(scene);
    }
}
