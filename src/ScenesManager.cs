using UnityEngine;

/// <summary>
/// The game's scene changes: the scene left last, for "back". It sits on the object the start keeps, and every
/// scene load, through it or straight through the engine, records the scene it leaves.
/// </summary>
public class ScenesManager : MonoBehaviour
{
    public static string LastScene;

    /// <summary>
    /// Set to initialise the next scene as a fresh one, as a replay needs.
    /// </summary>
    public static bool ForcedAwake;

    private string m_scene;

    void Awake()
    {
        m_scene = Application.loadedLevelName;
    }

    void OnLevelWasLoaded(int level)
    {
        LastScene = m_scene;
        m_scene = Application.loadedLevelName;
    }

    /// <summary>
    /// Leaves this scene for that one.
    /// </summary>
    public static void LoadLevel(string scene)
    {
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
