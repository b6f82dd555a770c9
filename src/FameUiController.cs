/*
 * Fills the medal, title and name display for an account. MacroMedalRoot runs each time it is
 * enabled. It waits until its owner exists, which is either the attacked opponent or the local
 * player, then builds a FameUiController over its own widgets and calls the three initialisers.
 * FameUiController lays a list of medal item IDs onto a fixed set of sprite slots, shows a title
 * sprite, and writes the name into gold or platinum label groups. For the local player, pinned
 * medals the player does not own are hidden and unpinned.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// all account information needed at the root scene: medals, title, name...
/// </summary>
public class MacroMedalRoot : MonoBehaviour
{
    public List<UISprite> Medals;
    public UILabel TitleLabel;
    public UISprite TitleSprite;
    public GameObject GoldSprites;
    public GameObject PlatiniumSprites;
    /// <summary>
    /// Chooses whose data is shown and is also passed on as OpponentFame, which turns off the
    /// ownership check.
    /// </summary>
    public bool OpponnentMedal = false;

    private FameUiController m_fameController;

    public void OnEnable()
    {
        StartCoroutine(InitialiseMedalAndTitle());
    }

    public IEnumerator InitialiseMedalAndTitle()
    {
        NetworkPlayer medalOwner = null;

        if (OpponnentMedal)
        {
            // Polls every 0.1 s until the owner exists, so enabling early only delays the display.
            while (LevelAttack.PlayerToAttack == null)
            {
                yield return new WaitForSeconds(0.1f);
            }
            medalOwner = LevelAttack.PlayerToAttack;
        }
        else
        {
            while (GameTools.Player == null)
            {
                yield return new WaitForSeconds(0.1f);
            }
            medalOwner = GameTools.Player;
        }

        m_fameController = new FameUiController(Medals, TitleLabel, TitleSprite, GoldSprites, PlatiniumSprites);
        m_fameController.OpponentFame = OpponnentMedal;
        m_fameController.InitialiseMedal(medalOwner.GetAllMedals());
        m_fameController.InitialiseTitle(medalOwner.CurrentTitle);
        // Title 600 gives the platinum name style; the hidden item "Gold_Name" gives gold.
        m_fameController.InitialiseName(medalOwner.Name, medalOwner.HasHiddenItem("Gold_Name"), medalOwner.CurrentTitle == 600);
    }
}

public class FameUiController
{
    private List<UISprite> m_medals;
    private UILabel m_titleLabel;
    private UISprite m_titleSprite;
    private GameObject m_goldSprites;
    private GameObject m_platiniumSprites;
    /// <summary>
    /// Defaults to true, so ownership is not checked unless the caller sets it to false.
    /// </summary>
    public bool OpponentFame = true;

    public FameUiController(List<UISprite> medals, UILabel titleLabel, UISprite titleSprite, GameObject GoldSprites, GameObject PlatiniumRoot)
    {
        m_medals = medals;
        m_titleLabel = titleLabel;
        m_titleSprite = titleSprite;
        m_goldSprites = GoldSprites;
        m_platiniumSprites = PlatiniumRoot;
    }

    public void InitialiseMedal(List<int> medals)
    {
        // The loop runs over sprite slots, not medals. With 3 slots and medals [5], slot 0 may
        // show medal_5 while slots 1 and 2 get -1 and are hidden. Extra medal IDs beyond the slot
        // count are ignored.
        for (int i = 0; i < m_medals.Count; ++i)
        {
            int itemid = -1;
            if (medals != null && medals.Count > i)
            {
                itemid = medals[i];
            }
            // An unowned medal only counts as unpurchased for the local player; an opponent's
            // medals are shown as given.
            bool notPurchasedMedal = !OpponentFame && !CollectionManager.HasItem(itemid, true);
            if (itemid != -1 && !notPurchasedMedal)
            {
                m_medals[i].spriteName = "medal_" + itemid;
                m_medals[i].gameObject.SetActive(true);
            }
            else
            {
                if (itemid != -1 && !CollectionManager.HasItem(itemid, true) && !OpponentFame)
                {
                    // The unowned medal is also removed from the local player's pins, not just
                    // hidden.
                    GameTools.Player.DepinMedal(itemid);
                }
                m_medals[i].gameObject.SetActive(false);
            }
        }
    }

    public void InitialiseTitle(int titleID)
    {
        // Title ID 0 means no title, so the sprite is hidden.
        if (titleID == 0)
        {
            m_titleSprite.gameObject.SetActive(false);
            return;
        }
        m_titleSprite.gameObject.SetActive(true);
        TitlesManager.TitleInfos title = TitlesManager.Instance.GetTitle(titleID, true);
        // An unknown title leaves the sprite active with its previous sprite name.
        if (title == null)
        {
            return;
        }
        m_titleSprite.spriteName = "Title_" + titleID;
    }

    public void InitialiseName(string name, bool setGold, bool setPlatinium)
    {
        // Platinum takes precedence: the gold group shows only when gold is set and platinum is
        // not.
        m_goldSprites.SetActive(setGold && !setPlatinium);

        // GetComponentsInChildren without includeInactive skips inactive objects, so the labels of
        // a hidden group keep their old text.
        var goldLabels = m_goldSprites.GetComponentsInChildren<UILabel>();
        foreach (var label in goldLabels)
        {
            label.text = name;
        }

        m_platiniumSprites.SetActive(setPlatinium);

        var platiniumLabels = m_platiniumSprites.GetComponentsInChildren<UILabel>();
        foreach (var label in platiniumLabels)
        {
            label.text = name;
        }
    }

}
