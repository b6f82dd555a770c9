/*
 * Handles clicks on a territory lock button. With Wild set, it claims that wild territory through
 * LevelCreation. Otherwise, with territory Info, it checks the player's currencies and pushes
 * daily quest progress. It then bumps the area decorations and pays, either through a server
 * purchase of an item for difficulty 3 or 4 or by deducting soft money locally, and unlocks the
 * difficulty in FinishPurchase. When the player cannot pay, the price label flashes red and, from
 * difficulty 3, a currency shop popup is offered, whose actions open the shop or destroy the
 * popup.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class LockTerritoryButton : MonoBehaviour
{
    /// <summary>
    /// Shared by every button and built on first use.
    /// </summary>
    private static AnimationCurve s_curveAnimation;

    public AreaBehavior Area;

    public TerritoryInfos Info;

    public WildArea Wild;

    GameObject m_OpenShopButton;

    /// <summary>
    /// The collider is turned off first to block repeated clicks. It comes back on only when the
    /// player cannot pay or the wild area cannot be claimed.
    /// </summary>
    private void OnClick()
    {
        collider.enabled = false;
        if (Wild != null)
        {
            SelectNewTerritory();
        }
        else if (Info != null)
        {
            // CanBuyDifficulty also flashes the price label before returning false.
            if (!CanBuyDifficulty())
            {
				collider.enabled = true;
				AudioController.Play("Gui_Wrong_Gen");
                if (Info.Difficulty >= 3)
                {
                    OpenShopPopup();
                }

                return;
            }
            // Difficulty 3 and up pushes M2024, difficulty 4 and up also pushes M3020, and every
            // purchase pushes M1045. Difficulty 4 therefore pushes all three.
            if (Info.Difficulty >= 3)
            {
                
                DailyQuestSingleton.Instance.PushDailyQuest("M2024",1);

            }
            if (Info.Difficulty >= 4)
            {
                DailyQuestSingleton.Instance.PushDailyQuest("M3020", 1);

            }
            DailyQuestSingleton.Instance.PushDailyQuest("M1045",1);
            Transform decoBits = Area.transform.FindChild("Decorations");
            for (int i = 0; i < decoBits.childCount; ++i)
            {
                GameObject deco = decoBits.GetChild(i).gameObject;
                Vector3 rootScale = deco.transform.localScale;

                if (s_curveAnimation == null)
                {
                    // Keys at 0→0, 0.3→1.5, 0.5→0.9, 0.7→1.25, 0.9→0.95 and 1→1 give an
                    // overshooting bounce that settles at full scale.
                    s_curveAnimation = new AnimationCurve(new Keyframe(0.0f, 0f), new Keyframe(1.0f, 1.0f));
                    s_curveAnimation.AddKey(0.3f, 1.5f);
                    s_curveAnimation.AddKey(0.5f, 0.9f);
                    s_curveAnimation.AddKey(0.7f, 1.25f);
                    s_curveAnimation.AddKey(0.9f, 0.95f);
                }

                ChooseTerritoryFeedback.DecorationBumpScale(deco, 0.8f, rootScale.y * 0.75f, deco.GetComponent<UISprite>(), s_curveAnimation);
            }
            // Difficulties 3 and 4 are paid through a server purchase; any other difficulty
            // deducts MoneyCost locally and finishes at once.
            int itemID = -1;
            if (Info.Difficulty == 3)
            {
                itemID = 7862;
            }
            if (Info.Difficulty == 4)
            {
                itemID = 7863;
            }
            if (itemID > 0)
            {
                NetworkWrapper.Instance.Buy(new List<int>() { itemID }, BuyReceived);
            }
            else
            {
                LevelCreation.Instance.ModifyPlayerMoney(-Info.MoneyCost, true, true);
                FinishPurchase();
            }
           
        }
    }

    private void OpenShopPopup()
    {
        // The instance is renamed so DestroyShopPopup can find it by name.
        m_OpenShopButton = UnityEngine.Object.Instantiate(Resources.Load("Shop/OpenShopCurrencyPack")) as GameObject;
        m_OpenShopButton.name = "OpenShopCurrencyPack";
        m_OpenShopButton.GetComponent<OpenShopCurencyPage>().Initialise(0, 0);

        m_OpenShopButton.GetComponent<OpenShopCurencyPage>().RefuseAction = DestroyShopPopup;
        m_OpenShopButton.GetComponent<OpenShopCurencyPage>().ValidateAction = OnShopCall;
    }

    public void OnShopCall()
    {
        DisabledManager.Instance.DisableObject("Root_Front");
        m_OpenShopButton.GetComponent<OpenShopCurencyPage>().OnOpenShop(InitialAction);
        // The popup is destroyed two frames after the shop is asked to open.
        StartCoroutine(DestroyPopupCoroutine());
    }

    private void InitialAction(ShopRootUI root)
    {
        root.Grey.GetComponent<UISprite>().enabled = true;
        CreationCameraUpdater.DisableCamera = true;
    }

    private IEnumerator DestroyPopupCoroutine()
    {
        yield return new WaitForEndOfFrame();
        yield return new WaitForEndOfFrame();
        DestroyShopPopup();
    }

    public void DestroyShopPopup()
    {
        // Both objects are found by name, so any object named "Popup" in the scene is destroyed.
        Destroy(GameObject.Find("Popup"));
        Destroy(GameObject.Find("OpenShopCurrencyPack"));
    }

    private void BuyReceived(HttpServiceJSONCall.ConnectionState connectionState, SimpleJSON.JSONNode jsonNode)
    {
        // On error the retry is cancelled, and nothing is deducted or unlocked.
        if (connectionState.Status == HttpServiceJSONCall.ConnectionStateStatus.Error)
        {
            connectionState.CancelRetry = true;
            return;
        }

        DifficultyCoroutineAfterBuy();
    }

    private void DifficultyCoroutineAfterBuy()
    {
        // Hard currency is deducted locally only after the server reports success.
        LevelCreation.Instance.ModifyPlayerHardMoney(-Info.StrongMoneyCost, true);
        FinishPurchase();
    }
    
    private void FinishPurchase()
    {
        GameTools.Player.UnlockNewTerritory(Area.AreaId, Info.Difficulty);
        AudioController.Play("Gui_Shop_Buy");
        // RemoveButton, hosted on LevelCreation, only waits 0.5 s.
        LevelCreation.Instance.StartCoroutine(RemoveButton());
        LevelCreation.Instance.OnDifficultyUnlocked(Area, Info,false);
    }

    IEnumerator RemoveButton()
    {
        yield return new WaitForSeconds(0.5f);
    }

    private void SelectNewTerritory()
    {
        TerritoryChoice choice = TerritoriesManager.Instance.GetTerritoryChoice(Wild.AreaId);

        // Takes effect only while LevelCreation is waiting to choose an area and the choice is
        // available. Otherwise the click changes nothing and the button stays usable.
        if (LevelCreation.Instance != null &&
            LevelCreation.Instance.State == LevelCreation.LevelCreationState.ChooseTerritory &&
            choice.Available && LevelCreation.Instance.WaitingAreaExtension)
        {
            LevelCreation.Instance.State = LevelCreation.LevelCreationState.ValidateTerritory;

            // The new area is created at the lowest level TerritoriesManager gives for it.
            int difficulty = TerritoriesManager.Instance.GetLowestLevel(Wild.AreaId);
            Analytics.Instance.TerritoryObtained(Wild.AreaId, difficulty);
            AreaBehavior newArea = MacroLevelCommon.Instance.CreateArea(Wild.AreaId, difficulty, false);
            LevelCreation.Instance.TerritoryUnlockedAnimation(Wild, newArea);
            AudioController.Play("Gui_Area_Unlock");
        }
        else
        {
            collider.enabled = true;
        }
    }

    bool CanBuyDifficulty()
    {
        // A zero cost skips a check. With StrongMoneyCost 50 and HardCurrency 40 the purchase
        // fails before soft money is looked at.
        if (Info.StrongMoneyCost > 0 && GameTools.Player.HardCurrency < Info.StrongMoneyCost)
        {
            OnCantBuyDifficulty();
            return false;
        }

        if (Info.MoneyCost > 0 && GameTools.Player.Money < Info.MoneyCost)
        {
            OnCantBuyDifficulty();
            return false;
        }

        return true;
    }

    void OnCantBuyDifficulty()
    {
        Logger.LogError("you don't have enough money");

        // The label is found under the sibling "TerritoryPrice", turned red, then tweened to white
        // over 0.3 s.
        UILabel label = transform.parent.Find("TerritoryPrice").GetComponentInChildren<UILabel>();
        Color oldColor = Color.white;
        label.color = Color.red;
        TweenColor.Begin(label.gameObject, 0.3f, oldColor);
    }
}
