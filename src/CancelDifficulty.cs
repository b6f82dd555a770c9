/*
 * Closes the difficulty selector without applying a change. If the area on screen was a preview of
 * another difficulty, OnClick reverts to the area stored for the starting difficulty and destroys
 * the preview. Animation then restores the map: camera zoom, stars, title slide-out, costs, front
 * UI and the Normal creation state. Finally it destroys the stored areas other than the current
 * one.
 */
using UnityEngine;
using System.Collections;

public class CancelDifficulty : MonoBehaviour
{

    public ShowDifficultySelector DifficultySelector;

    void OnClick()
    {
        PillagingPieceMacro.LockCollecting = false;
        AudioController.Play("Gui_YesNo_Button_No");
        AudioController.Play("Gui_Macro_DiffiultyMap_Closing");
        collider.enabled = false;
        // Keeps the territory selectors from reacting while the panel closes.
        TerritoryDifficultySelector.DisableClick = true;

        GameObject parent = transform.parent.gameObject;
        GameObject parentParent = parent.transform.parent.gameObject;

        // Expects this button's parent to be the selector panel, itself a child of the
        // AreaBehavior being edited.
        AreaBehavior newArea = parentParent.GetComponent<AreaBehavior>();

        // A differing SubId means the area shown is a preview of another difficulty, so the
        // starting one must come back.
        if (newArea.SubId != ShowDifficultySelector.CurrentDifficulty)
        {
            // Moving the panel up a level keeps it from being destroyed together with the preview
            // area.
            parent.transform.parent = parent.transform.parent.parent;
            AreaBehavior currentArea = null;

            TerritoryInfos currentInfos = TerritoriesManager.Instance.GetTerritoryInfos(newArea.AreaId, ShowDifficultySelector.CurrentDifficulty);
            currentArea = TerritoryDifficultySelector.CurrentEditedArea[ShowDifficultySelector.CurrentDifficulty];
            currentArea.gameObject.SetActive(true);
               
            DifficultySelector.OnChangeSelection(newArea, currentArea, currentInfos, true);

            // The panel then sits under the restored area, so later lookups through
            // transform.parent find it.
            parent.transform.parent = currentArea.transform;

            newArea.gameObject.SetActive(false);
            Destroy(newArea.gameObject);
            // From here on the animation works on the restored area.
            newArea = currentArea;
        }

        NetworkWrapper.Instance.StartCoroutine(this.Animation(newArea));
    }

    IEnumerator Animation(AreaBehavior area)
    {
        GenericTool.TweenBumpBounce(gameObject, 0.15f, 1.0f, 0.9f, true);
        yield return new WaitForSeconds(0.2f);


        // Sets the camera's zoom target while the selector fades out.
        CreationCameraUpdater.Instance.SetZoomDestination(1.4000001f);

        DifficultySelector.Reset();
        foreach (var item in DifficultySelector.CurrentDifficultyStars)
        {
            TweenAlpha.Begin(item, 0.2f, 1.0f);
        }

        yield return new WaitForSeconds(0.2f);

        Transform realTitle = ShowDifficultySelector.LabelTitle.transform.GetChild(0);
        TweenAlpha.Begin(realTitle.gameObject, 0.15f, 0.0f);
        TweenAlpha.Begin(realTitle.GetChild(0).gameObject, 0.15f, 0.0f);
        TweenAlpha.Begin(realTitle.GetChild(1).gameObject, 0.15f, 0.0f);

        realTitle.GetComponent<TweenPosition>().enabled = true;
        realTitle.GetComponent<TweenPosition>().Reset();

        // Swapping from and to and playing forward slides the title back the way it came in.
        Vector3 vecFrom = realTitle.GetComponent<TweenPosition>().@from;
        realTitle.GetComponent<TweenPosition>().@from = realTitle.GetComponent<TweenPosition>().to;
        realTitle.GetComponent<TweenPosition>().to = vecFrom;

        realTitle.GetComponent<TweenPosition>().Play(true);

        // Destroyed after the 0.15 s fades and the slide have had time to run.
        Destroy(ShowDifficultySelector.LabelTitle, 0.2f);

        // Returning to Normal lets ButtonLaunchColorWar.StartTransition act again.
        LevelCreation.Instance.State = LevelCreation.LevelCreationState.Normal;
        area.CreateTraining();
        area.CreateCostSprite();

        ShowDifficultySelector.ShowAllCosts();

        GameObject rootFront = GameObject.Find("FrontUI");

        yield return new WaitForSeconds(0.2f);
        
        // Reactivates every child of FrontUI, including any that were already active.
        for (int i = 0; i < rootFront.transform.childCount; ++i)
        {
            rootFront.transform.GetChild(i).gameObject.SetActive(true);
        }

        DisabledManager.Instance.EnabledObject("ButtonAttack");
        CreationCameraUpdater.DisableCamera = false;
        // Found through the parent, so the button and selector must still share it.
        transform.parent.GetComponentInChildren<ShowDifficultySelector>().collider.enabled = true;

        // Only when the current area is active are the other stored areas destroyed; otherwise
        // they all stay.
        if (ShowDifficultySelector.CurrentArea.gameObject.activeSelf)
        {
            foreach (var item in TerritoryDifficultySelector.CurrentEditedArea.Values)
            {
                if (item != ShowDifficultySelector.CurrentArea)
                {
                    Destroy(item.gameObject);
                }
            }
        }
    }
}
