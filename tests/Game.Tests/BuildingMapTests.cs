using System;
using System.Collections.Generic;
using System.Linq;
using SimpleJSON;
using UnityEngine;
using Xunit;

public class BuildingMapTests : ServerTest
{
    private readonly LevelCreation m_creation;
    private readonly AreaBehavior m_area;
    private readonly ItemInfos m_cannon = new ItemInfos { MicroItem = CommonLoader.SpecialItem.Canon, TextureName = "cannon", Cost = 5, TechTreeActivated = true };
    private readonly ItemInfos m_tank = new ItemInfos { MicroItem = CommonLoader.SpecialItem.Tank, TextureName = "tank", Cost = 3 };
    private readonly ItemInfos m_bomb = new ItemInfos { MicroItem = CommonLoader.SpecialItem.Bomb, TextureName = "bomb", Cost = 20, TechTreeActivated = true };

    public BuildingMapTests()
    {
        GameTools.Player = new NetworkPlayer(JSON.Parse("{\"tutorial_step\":\"20\"}"));
        new GameObject("MainCamera", typeof(Camera)).tag = "MainCamera";
        new GameObject("CameraUI", typeof(Camera));
        new GameObject("DragItemPanel", typeof(UIDraggablePanel));
        m_creation = Child(new GameObject("CreationMapRoot"), "Code", typeof(LevelCreation)).GetComponent<LevelCreation>();
        GameObject map = new GameObject("Map", typeof(MacroLevelCommon), typeof(MacroItemInfos));
        map.GetComponent<MacroItemInfos>().Items = new List<ItemInfos> { m_cannon, m_tank, m_bomb };
        m_area = Child(map, "Area", typeof(AreaBehavior)).GetComponent<AreaBehavior>();
        m_area.MaxCost = 10;
        m_area.LocksParent = Child(m_area.gameObject, "Locks");
        m_area.CostLabel = Child(m_area.gameObject, "Cost", typeof(UILabel)).GetComponent<UILabel>();
        Child(m_area.gameObject, "Tiles");
        MacroLevelCommon.Instance.Areas.Add(m_area);
        // The lock's pulse runs for as long as a test looks at it.
        Prefab("Macro3/Lock", typeof(UISprite), typeof(TweenScale), typeof(Lock)).GetComponent<TweenScale>().duration = 100f;
        Prefab("Macro3/ButtonValidate", typeof(Collider), typeof(UISprite), typeof(ButtonValidate));
        Prefab("Macro3/ButtonCancel", typeof(Collider), typeof(UISprite), typeof(ButtonCancel));
        UIAtlas atlas = new GameObject("Atlas", typeof(UIAtlas)).GetComponent<UIAtlas>();
        atlas.spriteList = new[] { "cannon", "tank", "bomb" }.Select(name => new UIAtlas.Sprite { name = name, inner = new Rect(0f, 0f, 40f, 30f) }).ToList();
        Child(Prefab("Macro3/Macro_Item", typeof(MacroDropableItem)), "Sprite", typeof(UISprite)).GetComponent<UISprite>().atlas = atlas;

        GameObject selector = new GameObject("Selector", typeof(ItemSelector));
        ItemSelector prefab = selector.GetComponent<ItemSelector>();
        prefab.TweenScaleObj = Child(selector, "Tween");
        Child(prefab.TweenScaleObj, "ItemSelector", typeof(UISprite)).GetComponent<UISprite>().atlas = atlas;
        Child(Child(prefab.TweenScaleObj, "CostSprite"), "CostLabel", typeof(UILabel));
        prefab.CountLabel = Child(selector, "Count", typeof(UILabel)).GetComponent<UILabel>();
        prefab.LockSprite = Child(selector, "Lock");
        prefab.NewMarker = Child(selector, "New");
        EngineHost.MakePrefab(selector);
        GameObject menu = new GameObject("Menu");
        menu.SetActive(false);
        LevelCreation_Menu creationMenu = menu.AddComponent<LevelCreation_Menu>();
        creationMenu.UIRoot = new GameObject("UIRoot");
        creationMenu.ButtonToColorList = new List<UIButton>();
        creationMenu.ChooseItemGrid = new GameObject("Grid", typeof(UIGrid));
        creationMenu.ItemSelector = selector;
        menu.SetActive(true);
    }

    private static GameObject Child(GameObject parent, string name, params Type[] components)
    {
        GameObject child = new GameObject(name, components);
        child.transform.parent = parent.transform;
        return child;
    }

    private TileMacro Tile(int index, bool locked, float x)
    {
        TileMacro tile = Child(m_area.transform.Find("Tiles").gameObject, "Tile" + index, typeof(UISprite), typeof(TileMacro)).GetComponent<TileMacro>();
        tile.Index = index;
        tile.Locked = locked;
        tile.transform.position = new Vector3(x, 0f, 0f);
        return tile;
    }

    [Fact]
    public void ALockOpensOnePromptThatUnlocksItsTileOrPutsTheLockBack()
    {
        TileMacro first = Tile(0, true, 0f);
        TileMacro second = Tile(1, true, 3f);
        EngineHost.Run(1.1f);
        GameObject firstLock = m_area.LocksParent.transform.GetChild(0).gameObject;
        GameObject secondLock = m_area.LocksParent.transform.GetChild(1).gameObject;
        first.SendMessage("OnPress", true, SendMessageOptions.DontRequireReceiver);
        Assert.Null(m_area.GetComponentInChildren<ButtonValidate>());

        m_creation.State = LevelCreation.LevelCreationState.ChooseExtension;
        first.SendMessage("OnPress", true, SendMessageOptions.DontRequireReceiver);
        second.SendMessage("OnPress", true, SendMessageOptions.DontRequireReceiver);
        Assert.Single(m_area.GetComponentsInChildren<ButtonValidate>());
        Assert.Equal(100, firstLock.GetComponent<UISprite>().depth);
        Assert.False(secondLock.GetComponent<TweenScale>().enabled);
        m_area.GetComponentInChildren<ButtonValidate>().OnClick();
        EngineHost.Run(0.5f);

        Assert.False(first.Locked);
        Assert.Equal(new List<int> { 0 }, m_area.UnlockedTiles);
        Assert.True(firstLock == null);
        Assert.Null(m_area.GetComponentInChildren<ButtonCancel>());
        second.SendMessage("OnPress", true, SendMessageOptions.DontRequireReceiver);
        m_area.GetComponentInChildren<ButtonCancel>().OnClick();
        EngineHost.Run(0.8f);
        Assert.True(second.Locked);
        Assert.Equal(0, secondLock.GetComponent<UISprite>().depth);
        Assert.True(secondLock.GetComponent<TweenScale>().enabled);
    }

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

    private void Release()
    {
        InputsManager.Instance.InputScreen0.IsDown = false;
        EngineHost.Frame(0.1f);
        EngineHost.Frame(0.1f);
    }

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
        TileItem sameType = new GameObject("Other", typeof(TileItem)).GetComponent<TileItem>();
        sameType.ItemInfos = m_tank;
        Assert.False(tile.CanAddItem(sameType));
        Assert.Null(tile.GetSameItem(sameType));
    }

    [Fact]
    public void TheMenuListsTheItemsWithTheirCountsAndATypedPlayersColour()
    {
        EngineHost.Frame(0.1f);
        m_creation.Inventory.Items[m_cannon] = 4;
        m_creation.UpdateInventoryCount(new Dictionary<ItemInfos, int> { { m_tank, 1 } });

        Transform grid = LevelCreation_Menu.Instance.ChooseItemGrid.transform;
        Assert.Equal(new[] { "Selector(Clone)", "Canon0", "Bomb0", "Tank0", "Selector(Clone)" }, Enumerable.Range(0, grid.childCount).Select(i => grid.GetChild(i).name));
        ItemSelector cannon = grid.Find("Canon0").GetComponent<ItemSelector>();
        ItemSelector tank = grid.Find("Tank0").GetComponent<ItemSelector>();
        Assert.Equal("4", cannon.CountLabel.text);
        Assert.Equal("5", cannon.TweenScaleObj.transform.Find("CostSprite/CostLabel").GetComponent<UILabel>().text);
        Assert.False(cannon.LockSprite.activeSelf);
        Assert.True(tank.LockSprite.activeSelf);
        Assert.True(tank.NewMarker.activeSelf);
        m_tank.TechTreeActivated = true;
        LevelCreation_Menu.Instance.TreeModification();
        Assert.False(tank.LockSprite.activeSelf);

        string name = NewName();
        CreateAccount(name, 6);
        LevelCreation_Menu.Instance.OnTextChanged(name);
        RunUntil(() => GameTools.Player.Color == ColorTool.GetColorFromIndex(6));
    }
}
