/*
 * Builds and maintains the item selector grid of the creation screen from MacroItemInfos. It keeps
 * cost labels and inventory counts on those selectors in step with LevelCreation, and relays front
 * menu show and hide to it. Awake publishes the static Instance and sets up the lists. Start finds
 * the LevelCreation updater and builds the grid through ResetLevel and InitializeUI.
 * LevelCreation, UIDropableItem and ValidateDifficulty then call back in for cost, inventory and
 * drag updates.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using SimpleJSON;
using Ionic.Zip;

public class LevelCreation_Menu : MonoBehaviour
{
	/// <summary>
	/// Set in Awake and cleared in OnDestroy; other components reach this menu only through it.
	/// </summary>
	public static LevelCreation_Menu Instance;

	public GameObject CardSelector;
	public GameObject ChooseCardGrid;

	public GameObject ChooseItemGrid;
	public GameObject ItemSelector;

    public List<UIButton> ButtonToColorList;

    public GameObject UIRoot;

    public UILabel ProfilLabel;
    public UISprite PlayerColorSprite;

    public bool Initialized;

    /// <summary>
    /// Drops the grid references and the static Instance so later callers see null rather than
    /// objects from an unloaded scene.
    /// </summary>
    private void OnDestroy()
    {
        Instance.CardSelector = null;
        Instance.ChooseCardGrid = null;
        Instance.ChooseItemGrid = null;
        Instance.ItemSelector = null;
        Instance = null;
    }

	private void Awake()
	{
		Instance = this;

		Initialized = false;

		m_selectors = new List<GameObject>();
		m_cardsSelectors = new List<GameObject>();

        TweenPositionUnit[] tweens = UIRoot.GetComponentsInChildren<TweenPositionUnit>();

        foreach (TweenPositionUnit t in tweens)
        {
            // The aspect ratio is expressed relative to 16:9. For example, 1024x768 gives 1.333 /
            // 1.778 = 0.75, which each TweenPositionUnit uses to scale its movement.
            float ratio = Screen.width / (float)Screen.height;

            float screenRatio = ratio / (16.0f / 9.0f);

            t.setScreenRatio(screenRatio);
        }

        Color whiteColor = Color.white;

        // Hover and pressed tints are both set to white, so these buttons keep their color when
        // touched.
        foreach (UIButton btn in ButtonToColorList)
        {
            btn.hover = whiteColor;
            btn.pressed = whiteColor;
        }

        // Before tutorial step 13, the item drag panel is disabled.
        if (GameTools.Player.TutorialStep < 13)
        {
            UIDraggablePanel itemPanel = GameObject.Find("DragItemPanel").GetComponent<UIDraggablePanel>();

            if (GameTools.Player.TutorialStep > 12)
            {
                itemPanel.enabled = true;
            }
            else
            {
                itemPanel.enabled = false;
            }
        }
	}

	// Use this for initialization
	void Start()
	{
		// Requires an object at CreationMapRoot/Code carrying LevelCreation; front menu calls are
		// forwarded to it.
		m_codeUpdater = GameObject.Find("CreationMapRoot/Code").GetComponent<LevelCreation>();
		
        m_playerLogin = GameTools.GetPlayerPseudo();
		m_disableEvents = false;

		ResetLevel();

		Initialized = true;
	}

	/// <summary>
	/// Destroy only takes effect at the end of the frame, so childCount stays stable while this
	/// loop walks the children.
	/// </summary>
	private void ClearGrid()
	{
		m_selectors.Clear();

		for (int index = 0; index < ChooseItemGrid.transform.childCount; ++index)
		{
			Transform tr = ChooseItemGrid.transform.GetChild(index);

			Destroy(tr.gameObject);
		}
	}

	/// <summary>
	/// The grid is laid out as a blank entry, the sorted items, then another blank. Costs and
	/// LevelCreation's totals and inventory are refreshed next, and the grid is repositioned a
	/// moment later.
	/// </summary>
	private void InitializeUI()
	{
		ClearGrid();
		
		List<ItemInfos> itemsInfos = new List<ItemInfos>(MacroItemInfos.Instance.Items);

        itemsInfos.Sort();

		AddEmptyItemToGrid();

		int i = 0;

		itemsInfos.Sort(new ItemInfosComparer());

		foreach (ItemInfos info in itemsInfos)
		{
			GameObject obj = Instantiate(ItemSelector) as GameObject;
			obj.name = info.MicroItem + info.UpgradeIndex.ToString();

			ItemSelector selector = obj.GetComponent<ItemSelector>();

			Transform go = selector.TweenScaleObj.transform.FindChild("ItemSelector");

			obj.transform.parent = ChooseItemGrid.transform;
			obj.transform.localScale = Vector3.one;

			go.localPosition = info.ItemSelectionOffset + new Vector3(0, 50, 0);

			obj.transform.localPosition = Vector3.zero;

			//do not call get component on children components, so tricke here have to get children of children ! 
			UISprite spr = go.GetComponentInChildren<UISprite>();
			// An entry without a UISprite stays in the grid but is not added to m_selectors, so it
			// never receives cost or inventory updates.
			if (spr == null) continue;

			spr.spriteName = info.TextureName;

            go.localScale = new Vector3(info.Scale, info.Scale, info.Scale);
            
            UIAtlas.Sprite questSprite = spr.atlas.GetSprite(info.TextureName);
            if (questSprite == null)
            {
                Debug.LogError("can't find *" + info.TextureName + "*");
            }
            else
            {
                // The sprite is sized to the atlas sprite's inner rectangle. A missing sprite is
                // logged and keeps its prefab size.
                spr.width = (int)(questSprite.inner.width);
                spr.height = (int)(questSprite.inner.height);
            }

            selector.GetComponentInChildren<ItemSelector>().ItemInfos = info;
			m_selectors.Add(obj);
			
            ++i;
		}

		AddEmptyItemToGrid();
		
        UpdateCost();

		LevelCreation.Instance.ForceUpdateCost();
		LevelCreation.Instance.UpdateInventoryCount(null);

        // By the time the 0.1 s delay ends, the children destroyed in ClearGrid are gone, so the
        // grid lays out only the new entries.
        StartCoroutine(FinishInitialiseUI());
	}

    public void UpdateItemSelectorTextures()
    {
        // Walks every grid child, including the blank entries, and reapplies each selector's
        // texture name.
        for (int i = 0; i < ChooseItemGrid.transform.childCount; ++i)
        {
            var obj = ChooseItemGrid.transform.GetChild(i).gameObject;
            var selector = obj.GetComponent<ItemSelector>();

            selector.Sprite.spriteName = selector.ItemInfos.TextureName;
            UIAtlas.Sprite questSprite = selector.Sprite.atlas.GetSprite(selector.ItemInfos.TextureName);
        }
    }

    private IEnumerator FinishInitialiseUI()
    {
        yield return new WaitForSeconds(0.1f);
        ChooseItemGrid.GetComponent<UIGrid>().repositionNow = true;
    }

	/// <summary>
	/// Adds a padding entry whose labels are emptied and whose sprites are hidden. It is not
	/// tracked in m_selectors.
	/// </summary>
	private void AddEmptyItemToGrid()
	{
		GameObject obj = Instantiate(ItemSelector) as GameObject;

		obj.transform.parent = ChooseItemGrid.transform;

		foreach (UILabel label in obj.GetComponentsInChildren<UILabel>())
		{
			label.text = string.Empty;
		}

		foreach (UISprite spr in obj.GetComponentsInChildren<UISprite>())
		{
			spr.enabled = false;
		}

		obj.transform.localScale = Vector3.one;
	}

	/// <summary>
	/// All tracked selectors are reactivated, handed the inventory and newItems, and the grid is
	/// repositioned.
	/// </summary>
	public void UpdateInventoryCount(Inventory inventory, Dictionary<ItemInfos, int> newItems)
	{
		int numGameObject = 0;
		foreach (GameObject item in m_selectors)
		{
			item.SetActive(true);
		}

		foreach (GameObject go in m_selectors)
		{
			ItemSelector selector = go.GetComponentInChildren<ItemSelector>();

            UpdateInventoryItem(inventory, newItems, go, selector);
            
            numGameObject++;
		}

		ChooseItemGrid.GetComponent<UIGrid>().repositionNow = true;
	}

    public void OnEndDragItem()
    {
        // The loop returns at the first selector without a CustomDraggableItem, so later selectors
        // are not flagged.
        foreach (GameObject go in m_selectors)
        {
            CustomDraggableItem drag = go.GetComponentInChildren<CustomDraggableItem>();

            if (drag == null)
            {
                return;
            }

            drag.Refresh = true;
        }   
    }

	public void UpdateInventoryItem(Inventory inventory, Dictionary<ItemInfos, int> newItems, GameObject item, ItemSelector selector)
	{
		if (selector == null)
		{
			return;
		}

		// The inventory is stored on the selector before the refresh, so UpdateInventoryItem reads
		// the new one.
		selector.MyInventory = inventory;

        selector.UpdateInventoryItem(newItems, true);
    }

	public void ResetLevel()
	{
		InitializeUI();
	}

    /// <summary>
    /// Copies TechTreeActivated from each MacroItemInfos entry onto the selector with the same
    /// MicroItem and UpgradeIndex, then redraws that selector without inventory changes.
    /// </summary>
    public void TreeModification()
    {
        UpdateCost();

        List<ItemInfos> itemsInfos = new List<ItemInfos>(MacroItemInfos.Instance.Items);

        foreach (ItemInfos info in itemsInfos)
        {
            foreach (GameObject go in m_selectors)
            {
                ItemSelector selector = go.GetComponentInChildren<ItemSelector>();

                if (selector == null)
                {
                    continue;
                }

                if (selector.ItemInfos.MicroItem == info.MicroItem && selector.ItemInfos.UpgradeIndex == info.UpgradeIndex)
                {
                    selector.ItemInfos.TechTreeActivated = info.TechTreeActivated;
                    selector.UpdateInventoryItem(null, true);
                }
                else
                {
                    continue;
                }
            }
        }

    }

    #region LoadPlayerProfile

	public void OnTextChanged(string txt)
	{
		// While m_disableEvents is set, text changes neither store the login nor query the server.
		if (m_disableEvents) return;

		string newLogin = txt;

		m_playerLogin = newLogin;
		PlayerPrefs.SetString("Login", txt);
		
		NetworkWrapper.Instance.GetPlayer(txt, ReceivePlayer);
	}

	private void ReceivePlayer(HttpServiceJSONCall.ConnectionState state, JSONNode result)
	{
		if (state.Status == HttpServiceJSONCall.ConnectionStateStatus.Success)
		{
			// On success, the player color comes from the reply's color index; failures are
			// ignored.
			Color newColor = ColorTool.GetColorFromIndex(result["color"].AsInt);
			
			GameTools.Player.Color = newColor;
		}
		else
		{
		}
	}

	private void ReceiveHash(HttpServiceJSONCall.ConnectionState state, JSONNode result)
	{
		if (state.Status == HttpServiceJSONCall.ConnectionStateStatus.Success)
		{
			// The server hash is stored before the CreationMap scene is reloaded.
			PlayerPrefs.SetString("Hash", (string)result["value"]);

            Application.LoadLevel("CreationMap");
		}
		else
		{
		}
	}

	private void ChangeProfil(bool error, List<NetworkPlayer> players)
	{
		if (error == false)
		{
			
		}
	}

	#endregion

    public void OnShowFrontMenu()
    {
        m_codeUpdater.OnShowFrontMenu();
    }

	public void OnHideFrontMenu()
	{
        // This is ignored while a revenge or replay holds ButtonRevenge.LockRevengeStarted.
        if (ButtonRevenge.LockRevengeStarted)
        {
            return;
        }

		m_codeUpdater.OnHideFrontMenu();
	}
	
	public void UpdateCost()
	{
		foreach(GameObject obj in m_selectors)
		{
			// The ItemSelector is looked up among the children first, then on the root object
			// itself.
			ItemSelector selector = obj.GetComponentInChildren<ItemSelector>();

			if (selector == null)
				selector = obj.GetComponent<ItemSelector>();

			int cost = selector.ItemInfos.GetCost();

			// The cost label is expected under TweenScaleObj at CostSprite/CostLabel.
			UILabel label = selector.TweenScaleObj.gameObject.transform.FindChild("CostSprite").FindChild("CostLabel").GetComponentInChildren<UILabel>();

            if (label != null)
            {
                label.text = cost.ToString(); 
            }
		}
	}

	List<AreaBehavior> m_availableAreas;
	List<GameObject> m_cardsSelectors;
	LevelCreation m_codeUpdater;
	TileItem m_currentItem;
	bool m_disableEvents;
	string m_playerLogin;
	List<AreaBehavior> m_previewAreas;
	/// <summary>
	/// Holds the selector objects for real items only, in grid order; filled by InitializeUI and
	/// cleared by ClearGrid.
	/// </summary>
	List<GameObject> m_selectors;
}
