/*
 * Drives the map-building screen through a scene assembled by hand in the constructor: a creation
 * root, a single area capped at cost 10, a catalogue of three item kinds, and the prefabs and menu
 * that the screen instantiates. Each test adds tiles, drags or button clicks through the private
 * helpers, then steps the engine with EngineHost.Run or EngineHost.Frame before asserting on the
 * scene, GameTools.Player, analytics events or saved PlayerPrefs. The helpers hang their objects
 * under m_area, so they rely on the constructor having built it. Purchases, colour lookups and map
 * saving go through the server account helpers inherited from ServerTest.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SimpleJSON;
using UnityEngine;
using Xunit;

public class BuildingMapTests : ServerTest
{
    /// <summary>
    /// The State of this component decides which presses and clicks the tiles and buttons react to,
    /// and the tests switch it to open each path.
    /// </summary>
    private readonly LevelCreation m_creation;
    private readonly AreaBehavior m_area;
    /// <summary>
    /// Costs are read against the area's cap of 10. The bomb at 20 goes over it, and the cannon at
    /// 5 fits. The tank is the only kind without TechTreeActivated, and the menu test expects it to
    /// show as locked until that flag is set.
    /// </summary>
    private readonly ItemInfos m_cannon = new ItemInfos { MicroItem = CommonLoader.SpecialItem.Canon, TextureName = "cannon", Cost = 5, TechTreeActivated = true };
    private readonly ItemInfos m_tank = new ItemInfos { MicroItem = CommonLoader.SpecialItem.Tank, TextureName = "tank", Cost = 3 };
    private readonly ItemInfos m_bomb = new ItemInfos { MicroItem = CommonLoader.SpecialItem.Bomb, TextureName = "bomb", Cost = 20, TechTreeActivated = true };

    public BuildingMapTests()
    {
        // Components read GameTools.Player, so a player must exist from the start. This one is
        // parsed from a profile that holds only a tutorial step.
        GameTools.Player = new NetworkPlayer(JSON.Parse("{\"tutorial_step\":\"20\"}"));
        new GameObject("MainCamera", typeof(Camera)).tag = "MainCamera";
        new GameObject("CameraUI", typeof(Camera));
        new GameObject("DragItemPanel", typeof(UIDraggablePanel));
        // The tests create the level creation code under a CreationMapRoot parent and read it back
        // through GetComponent.
        m_creation = Child(new GameObject("CreationMapRoot"), "Code", typeof(LevelCreation)).GetComponent<LevelCreation>();
        GameObject map = new GameObject("Map", typeof(MacroLevelCommon), typeof(MacroItemInfos));
        // The catalogue order is cannon, tank, bomb. The menu test shows that the grid does not
        // simply follow this order.
        map.GetComponent<MacroItemInfos>().Items = new List<ItemInfos> { m_cannon, m_tank, m_bomb };
        m_area = Child(map, "Area", typeof(AreaBehavior)).GetComponent<AreaBehavior>();
        // This cap produces the denominators asserted in the drag test, "20/10" and "5/10".
        m_area.MaxCost = 10;
        m_area.LocksParent = Child(m_area.gameObject, "Locks");
        m_area.CostLabel = Child(m_area.gameObject, "Cost", typeof(UILabel)).GetComponent<UILabel>();
        Child(m_area.gameObject, "Tiles");
        // Registering the area makes it the only entry in Areas. The wild-area test relies on that
        // count before its claim and reads the new area at index 1 afterwards.
        MacroLevelCommon.Instance.Areas.Add(m_area);
        // The lock's pulse runs for as long as a test looks at it.
        Prefab("Macro3/Lock", typeof(UISprite), typeof(TweenScale), typeof(Lock)).GetComponent<TweenScale>().duration = 100f;
        // The prompt that a lock opens is built from these two prefabs, and the lock test counts
        // ButtonValidate components under the area.
        Prefab("Macro3/ButtonValidate", typeof(Collider), typeof(UISprite), typeof(ButtonValidate));
        Prefab("Macro3/ButtonCancel", typeof(Collider), typeof(UISprite), typeof(ButtonCancel));
        UIAtlas atlas = new GameObject("Atlas", typeof(UIAtlas)).GetComponent<UIAtlas>();
        // Every sprite is named after one TextureName and given the same 40 by 30 inner rectangle,
        // so each item kind resolves to a sprite in this atlas.
        atlas.spriteList = new[] { "cannon", "tank", "bomb" }.Select(name => new UIAtlas.Sprite { name = name, inner = new Rect(0f, 0f, 40f, 30f) }).ToList();
        Child(Prefab("Macro3/Macro_Item", typeof(MacroDropableItem)), "Sprite", typeof(UISprite)).GetComponent<UISprite>().atlas = atlas;

        // The selector prefab gets the child paths the menu test reads on its clones:
        // Tween/CostSprite/CostLabel, Count, Lock and New.
        GameObject selector = new GameObject("Selector", typeof(ItemSelector));
        ItemSelector prefab = selector.GetComponent<ItemSelector>();
        prefab.TweenScaleObj = Child(selector, "Tween");
        Child(prefab.TweenScaleObj, "ItemSelector", typeof(UISprite)).GetComponent<UISprite>().atlas = atlas;
        Child(Child(prefab.TweenScaleObj, "CostSprite"), "CostLabel", typeof(UILabel));
        prefab.CountLabel = Child(selector, "Count", typeof(UILabel)).GetComponent<UILabel>();
        prefab.LockSprite = Child(selector, "Lock");
        prefab.NewMarker = Child(selector, "New");
        EngineHost.MakePrefab(selector);
        // The menu is built inactive and activated only after its fields are assigned. Unity
        // defers Awake on an inactive object until activation, so the menu's start-up code already
        // sees its UIRoot, grid and selector.
        GameObject menu = new GameObject("Menu");
        menu.SetActive(false);
        LevelCreation_Menu creationMenu = menu.AddComponent<LevelCreation_Menu>();
        creationMenu.UIRoot = new GameObject("UIRoot");
        creationMenu.ButtonToColorList = new List<UIButton>();
        creationMenu.ChooseItemGrid = new GameObject("Grid", typeof(UIGrid));
        creationMenu.ItemSelector = selector;
        menu.SetActive(true);
    }

    /// <summary>
    /// Creates the named object with the given components and parents it under parent. Because it
    /// returns the child, calls can nest to build paths such as Picker/TerritoryPrice/Price.
    /// </summary>
    private static GameObject Child(GameObject parent, string name, params Type[] components)
    {
        GameObject child = new GameObject(name, components);
        child.transform.parent = parent.transform;
        return child;
    }

    /// <summary>
    /// Puts a tile under the area's Tiles child at world x, with its index and lock state. Distinct
    /// x values let the drag test aim the pointer at one tile and miss it with another position.
    /// </summary>
    private TileMacro Tile(int index, bool locked, float x)
    {
        TileMacro tile = Child(m_area.transform.Find("Tiles").gameObject, "Tile" + index, typeof(UISprite), typeof(TileMacro)).GetComponent<TileMacro>();
        tile.Index = index;
        tile.Locked = locked;
        tile.transform.position = new Vector3(x, 0f, 0f);
        return tile;
    }

    /// <summary>
    /// Pressing a locked tile opens a prompt only in the ChooseExtension state, and only one prompt
    /// at a time. Validating it unlocks that tile and removes its lock. Cancelling it leaves the
    /// tile locked and returns its lock to depth 0 with the pulse running.
    /// </summary>
    [Fact]
    public void ALockOpensOnePromptThatUnlocksItsTileOrPutsTheLockBack()
    {
        TileMacro first = Tile(0, true, 0f);
        TileMacro second = Tile(1, true, 3f);
        // Locks are placed under LocksParent only once the engine has run. Children 0 and 1 are
        // then expected to belong to the first and second tile.
        EngineHost.Run(1.1f);
        GameObject firstLock = m_area.LocksParent.transform.GetChild(0).gameObject;
        GameObject secondLock = m_area.LocksParent.transform.GetChild(1).gameObject;
        first.SendMessage("OnPress", true, SendMessageOptions.DontRequireReceiver);
        // In the default state a press opens nothing.
        Assert.Null(m_area.GetComponentInChildren<ButtonValidate>());

        m_creation.State = LevelCreation.LevelCreationState.ChooseExtension;
        first.SendMessage("OnPress", true, SendMessageOptions.DontRequireReceiver);
        // This press comes while the first prompt is still open, and the next assertion expects it
        // to add no second prompt.
        second.SendMessage("OnPress", true, SendMessageOptions.DontRequireReceiver);
        Assert.Single(m_area.GetComponentsInChildren<ButtonValidate>());
        // While its prompt is open, the pressed lock is raised to depth 100 and the other lock's
        // pulse is stopped.
        Assert.Equal(100, firstLock.GetComponent<UISprite>().depth);
        Assert.False(secondLock.GetComponent<TweenScale>().enabled);
        m_area.GetComponentInChildren<ButtonValidate>().OnClick();
        EngineHost.Run(0.5f);

        Assert.False(first.Locked);
        Assert.Equal(new List<int> { 0 }, m_area.UnlockedTiles);
        // Unity's overloaded == reports a destroyed object as null, while Assert.Null would still
        // see a live C# reference.
        Assert.True(firstLock == null);
        Assert.Null(m_area.GetComponentInChildren<ButtonCancel>());
        // After the first tile is unlocked, pressing the second tile opens a fresh prompt, which
        // this time is cancelled.
        second.SendMessage("OnPress", true, SendMessageOptions.DontRequireReceiver);
        m_area.GetComponentInChildren<ButtonCancel>().OnClick();
        EngineHost.Run(0.8f);
        Assert.True(second.Locked);
        Assert.Equal(0, secondLock.GetComponent<UISprite>().depth);
        Assert.True(secondLock.GetComponent<TweenScale>().enabled);
    }

    /// <summary>
    /// Builds the dragged item inactive and activates it only after its Sprite child and ItemInfos
    /// are set. It then holds screen input 0 down at (pointerX, 324), marks the menus as in use and
    /// steps one frame so the drag takes effect.
    /// </summary>
    private UIDropableItem Drag(ItemInfos item, float pointerX)
    {
        GameObject dragged = new GameObject("Dragged");
        dragged.SetActive(false);
        Child(dragged, "Sprite", typeof(UISprite));
        UIDropableItem drop = dragged.AddComponent<UIDropableItem>();
        drop.ItemInfos = item;
        dragged.SetActive(true);
        InputsManager.Instance.InputScreen0.IsDown = true;
        InputsManager.Instance.InputScreen0.Position = new Vector2(pointerX, 324f);
        MenusManager.Instance.IsUsed = true;
        EngineHost.Frame(0.1f);
        return drop;
    }

    /// <summary>
    /// Lifts the input and steps two frames before the caller asserts on where the item went.
    /// </summary>
    private void Release()
    {
        InputsManager.Instance.InputScreen0.IsDown = false;
        EngineHost.Frame(0.1f);
        EngineHost.Frame(0.1f);
    }

    /// <summary>
    /// The drag test runs three cases. A bomb at cost 20 turns the label red as "20/10" and is not
    /// placed. A cannon dropped at pointer x 900 misses the tile. A cannon at 512 shows "5/10" and
    /// lands on the tile, raising its count to 1, releasing the menus and turning the label white.
    /// </summary>
    [Fact]
    public void ADraggedItemLandsOnTheTileUnderItWithinTheAreasCost()
    {
        TileMacro tile = Tile(0, false, 0f);
        Drag(m_bomb, 512f);
        Assert.Equal("20/10", m_area.CostLabel.text);
        Assert.Equal(Color.red, m_area.CostLabel.color);
        Release();
        Assert.Null(tile.GetItem());

        Drag(m_cannon, 900f);
        Release();
        Assert.Null(tile.GetItem());
        Drag(m_cannon, 512f);
        Assert.Equal("5/10", m_area.CostLabel.text);
        Release();

        Assert.Equal("cannon", tile.GetItem().ItemInfos.TextureName);
        Assert.Equal(1, m_cannon.CurrentCount);
        Assert.False(MenusManager.Instance.IsUsed);
        Assert.Equal(Color.white, m_area.CostLabel.color);
        // Once the tile holds a cannon, it refuses a tank item, and GetSameItem finds no match for
        // that tank.
        TileItem sameType = new GameObject("Other", typeof(TileItem)).GetComponent<TileItem>();
        sameType.ItemInfos = m_tank;
        Assert.False(tile.CanAddItem(sameType));
        Assert.Null(tile.GetSameItem(sameType));
    }

    [Fact]
    public void TheMenuListsTheItemsWithTheirCountsAndATypedPlayersColour()
    {
        EngineHost.Frame(0.1f);
        // The cannon count of 4 is written straight into the inventory, while the tank's count of
        // 1 goes through UpdateInventoryCount.
        m_creation.Inventory.Items[m_cannon] = 4;
        m_creation.UpdateInventoryCount(new Dictionary<ItemInfos, int> { { m_tank, 1 } });

        Transform grid = LevelCreation_Menu.Instance.ChooseItemGrid.transform;
        // The expected grid has a selector clone at each end, with the item selectors between
        // them, tank after bomb.
        Assert.Equal(new[] { "Selector(Clone)", "Canon0", "Bomb0", "Tank0", "Selector(Clone)" }, Enumerable.Range(0, grid.childCount).Select(i => grid.GetChild(i).name));
        ItemSelector cannon = grid.Find("Canon0").GetComponent<ItemSelector>();
        ItemSelector tank = grid.Find("Tank0").GetComponent<ItemSelector>();
        // The count label shows the inventory value, 4, and the cost label shows the catalogue
        // cost, 5.
        Assert.Equal("4", cannon.CountLabel.text);
        Assert.Equal("5", cannon.TweenScaleObj.transform.Find("CostSprite/CostLabel").GetComponent<UILabel>().text);
        Assert.False(cannon.LockSprite.activeSelf);
        Assert.True(tank.LockSprite.activeSelf);
        Assert.True(tank.NewMarker.activeSelf);
        // Setting the flag takes effect on the grid only after TreeModification runs.
        m_tank.TechTreeActivated = true;
        LevelCreation_Menu.Instance.TreeModification();
        Assert.False(tank.LockSprite.activeSelf);

        // The account is created with 6 as its second argument. Typing its name in the menu should
        // eventually set the player's colour to ColorTool index 6, and RunUntil polls until that
        // holds.
        string name = NewName();
        CreateAccount(name, 6);
        LevelCreation_Menu.Instance.OnTextChanged(name);
        RunUntil(() => GameTools.Player.Color == ColorTool.GetColorFromIndex(6));
    }

    /// <summary>
    /// Sends OnClick the way input would. DontRequireReceiver keeps an object with no OnClick
    /// handler from raising an error.
    /// </summary>
    private static void Click(Component button)
    {
        button.SendMessage("OnClick", null, SendMessageOptions.DontRequireReceiver);
    }

    /// <summary>
    /// Builds a difficulty picker under the area, with the Price label path, a decoration tree and
    /// a Buy button tied to m_area. The button's Info carries the difficulty with its money and
    /// hard-currency prices.
    /// </summary>
    private LockTerritoryButton DifficultyButton(int difficulty, int money, int hardCurrency)
    {
        GameObject picker = Child(m_area.gameObject, "Picker");
        Child(Child(picker, "TerritoryPrice"), "Price", typeof(UILabel));
        Child(Child(m_area.gameObject, "Decorations"), "Tree", typeof(UISprite));
        LockTerritoryButton button = Child(picker, "Buy", typeof(Collider), typeof(LockTerritoryButton)).GetComponent<LockTerritoryButton>();
        button.Area = m_area;
        button.Info = new TerritoryInfos { Difficulty = difficulty, MoneyCost = money, StrongMoneyCost = hardCurrency };
        return button;
    }

    /// <summary>
    /// Clicking a wild area does nothing until the state is ChooseTerritory and
    /// WaitingAreaExtension is set. The second click then adds an area from the prefab with AreaId
    /// 2, moves the state to ValidateTerritory and logs "TerritoryObtained 2 1".
    /// </summary>
    [Fact]
    public void AWildAreaIsClaimedOnlyWhileAnExtensionIsAwaited()
    {
        AreaBehavior prefab = EngineHost.MakePrefab(new GameObject("Area2", typeof(AreaBehavior))).GetComponent<AreaBehavior>();
        prefab.AreaId = 2;
        prefab.SubId = 1;
        MacroLevelCommon.Instance.AreaPrefabs.Add(prefab);
        TerritoriesManager.Instance = new TerritoriesManager();
        TerritoriesManager.Instance.Choices.Add(new TerritoryChoice { AreaId = 2, Available = true, Difficulties = { new TerritoryInfos { Difficulty = 2 }, new TerritoryInfos { Difficulty = 1 } } });
        LockTerritoryButton button = new GameObject("Claim", typeof(Collider), typeof(LockTerritoryButton), typeof(WildArea)).GetComponent<LockTerritoryButton>();
        button.Wild = button.GetComponent<WildArea>();
        button.Wild.AreaId = 2;
        Click(button);
        Assert.Single(MacroLevelCommon.Instance.Areas);
        // An ignored click leaves the collider enabled, so the button can still be pressed later.
        Assert.True(button.collider.enabled);

        m_creation.State = LevelCreation.LevelCreationState.ChooseTerritory;
        m_creation.WaitingAreaExtension = true;
        Click(button);
        Assert.Equal(1, MacroLevelCommon.Instance.Areas[1].SubId);
        Assert.Equal(LevelCreation.LevelCreationState.ValidateTerritory, m_creation.State);
        Assert.Contains("TerritoryObtained 2 1", Analytics.Instance.Events);
    }

    /// <summary>
    /// Three purchases are checked. The money price is paid at once: 100 - 30 leaves 70 locally,
    /// and the server account later shows -30. The hard-currency price completes only after the
    /// server answers, and then 10 - 4 leaves 6. A purchase with a forged Hash changes nothing.
    /// </summary>
    [Fact]
    public void ADifficultyIsBoughtWithMoneyOrOnTheServerAndAFailedPurchaseUnlocksNothing()
    {
        Account account = CreateAccount(NewName(), 0);
        m_area.AreaId = 1;
        GameTools.Player.Money = 100;
        GameTools.Player.HardCurrency = 10;
        LockTerritoryButton soft = DifficultyButton(2, 30, 0);
        Click(soft);
        EngineHost.Frame(0.1f);
        Assert.Equal(70, GameTools.Player.Money);
        RunUntil(() => account.Money == -30);
        Assert.Equal(2, GameTools.Player.Territories[1]);
        // After a successful purchase the button is destroyed.
        Assert.True(soft == null);

        Click(DifficultyButton(3, 0, 4));
        RunUntil(() => GameTools.Player.HardCurrency == 6);
        // The hard-currency purchase records exactly one item entry on the server account.
        Assert.Equal(new List<int> { 7862 }, account.Items);
        Assert.Equal(3, GameTools.Player.Territories[1]);
        // Replacing the saved Hash makes the next server purchase fail.
        PlayerPrefs.SetString("Hash", "forged");
        LockTerritoryButton failed = DifficultyButton(4, 0, 4);
        Click(failed);
        Wait(500);
        Assert.Equal(6, GameTools.Player.HardCurrency);
        Assert.Equal(3, GameTools.Player.Territories[1]);
        // The collider is disabled when the click is made and stays so after the failure, with
        // currency and territory level unchanged.
        Assert.False(failed.collider.enabled);
    }

    /// <summary>
    /// With 5 money, a 10-money price only turns the price label red and opens no shop. The
    /// hard-currency price opens the OpenShopCurrencyPack popup and leaves the button clickable.
    /// Confirming that popup enables ShopRoot/Grey, and after 0.1 s both the popup and Root_Front
    /// are gone.
    /// </summary>
    [Fact]
    public void ADifficultyThePlayerCannotPayFlashesItsPriceAndOffersTheShop()
    {
        Prefab("Shop/OpenShopCurrencyPack", typeof(OpenShopCurencyPage));
        new GameObject("DisabledManager", typeof(DisabledManager));
        new GameObject("Root_Front");
        GameTools.Player.Money = 5;
        LockTerritoryButton button = DifficultyButton(2, 10, 0);
        Click(button);
        Assert.Equal(Color.red, m_area.transform.Find("Picker/TerritoryPrice/Price").GetComponent<UILabel>().color);
        Assert.Null(GameObject.Find("OpenShopCurrencyPack"));
        button.Info = new TerritoryInfos { Difficulty = 3, StrongMoneyCost = 5 };
        Click(button);

        Assert.True(button.collider.enabled);
        GameObject.Find("OpenShopCurrencyPack").GetComponent<OpenShopCurencyPage>().OnValidate();
        Assert.True(GameObject.Find("ShopRoot/Grey").GetComponent<UISprite>().enabled);
        EngineHost.Run(0.1f);
        Assert.Null(GameObject.Find("OpenShopCurrencyPack"));
        Assert.Null(GameObject.Find("Root_Front"));
    }

    /// <summary>
    /// Builds a candidate area for AreaId 1 at SubId difficulty, with a Buttons child holding a
    /// Show selector and its Picker. It also sets the static title with its two lines and makes
    /// m_area the current area at difficulty 1, hidden. CurrentEditedArea maps difficulty 1 to
    /// m_area and the given difficulty to the preview. The camera updater, disabled manager, attack
    /// button and hidden FrontUI/Money objects are created for the validate and cancel paths to act
    /// on.
    /// </summary>
    private AreaBehavior Preview(int difficulty, out ShowDifficultySelector selector)
    {
        AreaBehavior preview = Child(MacroLevelCommon.Instance.gameObject, "Preview" + difficulty, typeof(AreaBehavior)).GetComponent<AreaBehavior>();
        preview.AreaId = 1;
        preview.SubId = difficulty;
        preview.CostLabel = Child(preview.gameObject, "Cost", typeof(UILabel)).GetComponent<UILabel>();
        GameObject buttons = Child(preview.gameObject, "Buttons");
        selector = Child(buttons, "Show", typeof(Collider), typeof(ShowDifficultySelector)).GetComponent<ShowDifficultySelector>();
        selector.Picker = Child(buttons, "Picker");
        ShowDifficultySelector.LabelTitle = new GameObject("Title");
        GameObject title = Child(ShowDifficultySelector.LabelTitle, "Text", typeof(UILabel), typeof(TweenPosition));
        Child(title, "Line1", typeof(UILabel));
        Child(title, "Line2", typeof(UILabel));
        ShowDifficultySelector.CurrentArea = m_area;
        ShowDifficultySelector.CurrentDifficulty = 1;
        m_area.SubId = 1;
        m_area.AreaId = 1;
        m_area.gameObject.SetActive(false);
        TerritoryDifficultySelector.CurrentEditedArea = new Dictionary<int, AreaBehavior> { { 1, m_area }, { difficulty, preview } };
        new GameObject("CameraUpdater", typeof(CreationCameraUpdater));
        new GameObject("DisabledManager", typeof(DisabledManager));
        new GameObject("ButtonAttack");
        Child(new GameObject("FrontUI"), "Money").SetActive(false);
        return preview;
    }

    [Fact]
    public void AValidatedDifficultyReplacesTheAreaAndSavesTheMap()
    {
        NetworkWrapper.Instance.gameObject.AddComponent<SuccesManager>();
        // Placing a cannon first raises its count to 1. The validate test then sees that count
        // back at 0.
        Tile(0, false, 0f);
        Drag(m_cannon, 512f);
        Release();
        ShowDifficultySelector selector;
        AreaBehavior chosen = Preview(2, out selector);
        // A third candidate that is not picked is expected to be destroyed on validation.
        GameObject unchosen = Child(MacroLevelCommon.Instance.gameObject, "Preview3", typeof(AreaBehavior));
        TerritoryDifficultySelector.CurrentEditedArea[3] = unchosen.GetComponent<AreaBehavior>();
        ValidateDifficulty validate = Child(chosen.transform.Find("Buttons").gameObject, "Validate", typeof(Collider), typeof(ValidateDifficulty)).GetComponent<ValidateDifficulty>();
        validate.DifficultySelector = selector;
        Click(validate);
        EngineHost.Run(1f);

        // The chosen preview takes index 0 in Areas. Analytics logs area 1 moving from difficulty
        // 1 to 2, and the map is saved to PlayerPrefs as one area entry with difficulty 2.
        Assert.Same(chosen, MacroLevelCommon.Instance.Areas[0]);
        Assert.True(unchosen == null);
        Assert.Equal(0, m_cannon.CurrentCount);
        Assert.Contains("TerritoryLevelUp 1 1 2", Analytics.Instance.Events);
        Assert.Equal("[{\"area\":\"1\",\"difficulty\":\"2\"}]", PlayerPrefs.GetString("Level"));
        Assert.False(selector.Picker.activeSelf);
        Assert.True(GameObject.Find("FrontUI/Money").activeSelf);
        // The zoom is compared to one decimal place.
        Assert.Equal(1.4f, CreationCameraUpdater.Instance.Zoom, 1);
    }

    /// <summary>
    /// Cancelling brings the hidden area back, destroys the preview and the static title, returns
    /// the state to Normal and never writes the Level key.
    /// </summary>
    [Fact]
    public void ACancelledDifficultyBringsTheAreaBackWithoutSaving()
    {
        TerritoriesManager.Instance = new TerritoriesManager();
        TerritoriesManager.Instance.Choices.Add(new TerritoryChoice { AreaId = 1, Difficulties = { new TerritoryInfos { Difficulty = 1 } } });
        ShowDifficultySelector selector;
        AreaBehavior preview = Preview(3, out selector);
        CancelDifficulty cancel = Child(preview.transform.Find("Buttons").gameObject, "Cancel", typeof(Collider), typeof(CancelDifficulty)).GetComponent<CancelDifficulty>();
        cancel.DifficultySelector = selector;
        Click(cancel);
        EngineHost.Run(1f);

        Assert.True(m_area.gameObject.activeSelf);
        Assert.True(preview == null);
        Assert.True(ShowDifficultySelector.LabelTitle == null);
        Assert.Equal(LevelCreation.LevelCreationState.Normal, m_creation.State);
        Assert.False(PlayerPrefs.HasKey("Level"));
    }
}
