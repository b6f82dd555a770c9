using UnityEngine;

/// <summary>
/// Runs the building-map screen (on "CreationMapRoot/Code" in the CreationMap scene).
/// </summary>
public class LevelCreation : MonoBehaviour
{
    public static LevelCreation Instance;

    public UIWidget BackgroundGrey;
    public bool DarkMoney;
    public bool RealCreationMapHidden;
    public bool BlockMapModification;

    void Awake()
    {
        Instance = this;
    }

    void OnDestroy()
    {
        if (Instance == this)
        {
            Instance = null;
        }
    }
}
