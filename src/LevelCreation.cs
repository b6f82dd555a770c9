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
    public GameObject Ranking;

    void Awake()
    {
        Instance = this;
    }

    public void HideRanking()
    {
        Ranking.SetActive(false);
    }

    void OnDestroy()
    {
        if (Instance == this)
        {
            Instance = null;
        }
    }
}
