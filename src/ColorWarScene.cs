using UnityEngine;

/// <summary>
/// The "ColorWarSelection" scene: its hexagon transition and its main container.
/// </summary>
public class ColorWarScene : MonoBehaviour
{
    public static ColorWarScene Instance;

    /// <summary>
    /// Set when the opponents are to be looked up as the scene opens.
    /// </summary>
    public static bool PlayersSearched;

    public GameObject TransitionHexaParent;
    public GameObject ContainerColorWar;

    void Awake()
    {
        Instance = this;
    }

    public static void SearchPlayers()
    {
        PlayersSearched = true;
    }
}
