using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Runs the building-map screen (on "CreationMapRoot/Code" in the CreationMap scene).
/// </summary>
public class LevelCreation : MonoBehaviour
{
    public enum LevelCreationState
    {
        Normal,
        ChooseTerritory,
        ValidateTerritory,
        ChooseExtension,
        Animation
    }

    public static LevelCreation Instance;

    /// <summary>
    /// Keys gained and not yet shown on the key counter.
    /// </summary>
    public static int KeysToAdd;

    public LevelCreationState State;

    /// <summary>
    /// Set while the player may claim a new territory.
    /// </summary>
    public bool WaitingAreaExtension;
    public Inventory Inventory = new Inventory();

    public UIWidget BackgroundGrey;
    public bool DarkMoney;
    public bool RealCreationMapHidden;
    public bool BlockMapModification;
    public GameObject Ranking;
    public UILabel KeysLabel;

    void Awake()
    {
        Instance = this;
        ButtonRevenge.LockRevengeStarted = false;
        EventsManager.Instance.AddListener("TileMacro_Clicked", OnTileClicked);
    }

    /// <summary>
    /// The player confirmed a locked tile's unlock.
    /// </summary>
    private void OnTileClicked(Component tile)
    {
        ((TileMacro)tile).Unlock();
    }

    /// <summary>
    /// An item dragged from the menu was dropped: the costs and counts change.
    /// </summary>
    public void EndDragging()
    {
        ForceUpdateCost();
        UpdateInventoryCount(null);
    }

    public void ForceUpdateCost()
    {
        foreach (AreaBehavior area in MacroLevelCommon.Instance.Areas)
        {
            area.UpdateCost();
        }
    }

    /// <summary>
    /// Shows the inventory's counts in the menu, newItems marked as new.
    /// </summary>
    public void UpdateInventoryCount(Dictionary<ItemInfos, int> newItems)
    {
        LevelCreation_Menu.Instance.UpdateInventoryCount(Inventory, newItems);
    }

    /// <summary>
    /// The key counter shows the player's keys, which already hold the keys to add.
    /// </summary>
    public void UpdateKeys()
    {
        KeysLabel.text = GameTools.Player.Keys.ToString();
        KeysToAdd = 0;
    }

    /// <summary>
    /// Leaving the map: the rewards still to show are shown at once.
    /// </summary>
    public void SkipPlayerRewardCollection()
    {
        UpdateKeys();
    }

    public void ModifyPlayerMoney(int delta, bool animate, bool save)
    {
        GameTools.Player.Money += delta;
        if (save)
        {
            NetworkWrapper.Instance.UpdatePlayerMoney(delta);
        }
    }

    public void ModifyPlayerHardMoney(int delta, bool animate)
    {
        GameTools.Player.HardCurrency += delta;
    }

    /// <summary>
    /// The player owns that difficulty of the area now: its lock buttons go.
    /// </summary>
    public void OnDifficultyUnlocked(AreaBehavior area, TerritoryInfos infos, bool fromServer)
    {
        foreach (LockTerritoryButton button in area.GetComponentsInChildren<LockTerritoryButton>())
        {
            Destroy(button.gameObject);
        }
    }

    /// <summary>
    /// The wild area gives way to the new one, which bumps in; no other territory can be claimed now.
    /// </summary>
    public void TerritoryUnlockedAnimation(WildArea wild, AreaBehavior newArea)
    {
        Destroy(wild.gameObject);
        GenericTool.TweenScaleBump(newArea.gameObject, Vector3.one);
        WaitingAreaExtension = false;
    }

    /// <summary>
    /// While the front menu shows, the map cannot be changed.
    /// </summary>
    public void OnShowFrontMenu()
    {
        BlockMapModification = true;
    }

    public void OnHideFrontMenu()
    {
        BlockMapModification = false;
    }

    public void HideRanking()
    {
        Ranking.SetActive(false);
    }

    void OnDestroy()
    {
        EventsManager.Instance.RemoveListener("TileMacro_Clicked", OnTileClicked);
        if (Instance == this)
        {
            Instance = null;
        }
    }
}
