/*
 * Confirms a territory difficulty choice. The click unlocks collecting, blocks further difficulty
 * clicks, and runs an animation coroutine on NetworkWrapper. That coroutine closes the selector
 * and restores the camera and costs. It then either keeps the previous area if it is still active,
 * or swaps in the chosen area, saves the level, and reports the new minimum territory difficulty.
 * A second coroutine reopens the front UI and refreshes costs and inventories.
 */
using UnityEngine;
using System.Collections;

public class ValidateDifficulty : MonoBehaviour {
	
	public ShowDifficultySelector DifficultySelector;
		
	void OnClick()
	{
        PillagingPieceMacro.LockCollecting = false;
		
        AudioController.Play("Gui_Warning_Yes");
        AudioController.Play("Gui_Macro_DiffiultyMap_Closing");

		collider.enabled = false;
        TerritoryDifficultySelector.DisableClick = true;

        // Started on NetworkWrapper.Instance, so the coroutine keeps running if this button or its
        // area is disabled or destroyed along the way.
        NetworkWrapper.Instance.StartCoroutine(Animate());
	}

    IEnumerator Animate()
    {
        GenericTool.TweenBumpBounce(gameObject, 0.15f, 1.0f, 0.9f);

        yield return new WaitForSeconds(0.2f);

        TweenAlpha.Begin(ShowDifficultySelector.LabelTitle, 0.1f, 0);

        Destroy(ShowDifficultySelector.LabelTitle, 0.2f);

        // final destination
        GameObject areaGo = transform.parent.parent.gameObject;
        AreaBehavior area = areaGo.GetComponent<AreaBehavior>();

        LevelCreation.Instance.State = LevelCreation.LevelCreationState.Normal;

        DifficultySelector.Reset();
        foreach (GameObject star in DifficultySelector.CurrentDifficultyStars)
        {
            TweenAlpha.Begin(star, 0.2f, 1);
        }

        CreationCameraUpdater.Instance.SetZoomDestination(1.4f);
        CreationCameraUpdater.DisableCamera = false;

        transform.parent.GetComponentInChildren<ShowDifficultySelector>().collider.enabled = true;
        area.CreateTraining();
        area.CreateCostSprite();
        ShowDifficultySelector.ShowAllCosts();

        NetworkWrapper.Instance.StartCoroutine(Animation());

        AreaBehavior oldArea = ShowDifficultySelector.CurrentArea;

		// When the previous area is still active, it is kept and every other candidate in
		// CurrentEditedArea is destroyed.
		if(oldArea.gameObject.activeSelf == true)
		{
			foreach(AreaBehavior otherArea in TerritoryDifficultySelector.CurrentEditedArea.Values)
			{
				if(otherArea != oldArea)
				{
					Destroy(otherArea.gameObject);
				}
			}
			yield break;
		}
		
        //remove troopers from tile
        foreach (TileMacro tile in oldArea.Tiles)
        {
            if (tile.GetTileItem() != null)
            {
                --tile.GetTileItem().GetComponent<MacroDropableItem>().ItemInfos.CurrentCount;
            }
        }

        Analytics.Instance.TerritoryLevelUp(oldArea.AreaId,
                                            oldArea.SubId,
                                            area.SubId);

		
		
		MacroLevelCommon.Instance.ReplaceArea(oldArea, area);
		
		foreach(AreaBehavior otherArea in TerritoryDifficultySelector.CurrentEditedArea.Values)
		{
			if(otherArea != area)
			{
				Destroy(otherArea.gameObject);
			}
		}
		
		// The save comes after the replacement and cleanup, so the stored level holds the new
		// area.
		MacroLevelCommon.Instance.SaveLevel(true);

        SuccesManager.Instance.SetVarData("AP014", GetTeritoryDifficultyValue());
    }

    private int GetTeritoryDifficultyValue()
    {
        int minDifficulty = 0;
        GameTools.Player.GetMinTerritoryDifficulty(ref minDifficulty);
        return minDifficulty;
    }

    /// <summary>
    /// After 0.5 s, reactivates every FrontUI child and the attack button, then refreshes
    /// LevelCreation's costs and both inventory views.
    /// </summary>
    IEnumerator Animation()
    {
        yield return new WaitForSeconds(0.5f);

		GameObject rootFront = GameObject.Find("FrontUI");
		for(int index = 0; index < rootFront.transform.childCount; ++index)
		{
			rootFront.transform.GetChild(index).gameObject.SetActive(true);
		}

        DisabledManager.Instance.EnabledObject("ButtonAttack");

        LevelCreation.Instance.ForceUpdateCost();
        LevelCreation.Instance.UpdateInventoryCount(null);

        LevelCreation_Menu.Instance.UpdateInventoryCount(LevelCreation.Instance.Inventory, null);
	}
}
