/*
 * Checks the shop panel's resizing for several screen ratios, the pointer reading by
 * InputsMonoBehaviour, and several small NGUI widgets' event handlers. Panel sets the screen size
 * first, then builds the panel inactive with a 10/20/100/400 clip range and a MercenaryGrid child.
 * It activates the panel and runs one frame so the resize is applied before the assertions.
 */
using UnityEngine;
using Xunit;

public class UITests : EngineTest
{
    private static UIResizablePanel Panel(int width, int height, bool freeMatching = false, bool keepStartPoint = true)
    {
        EngineHost.SetScreenSize(width, height);
        GameObject go = new GameObject("ShopPanel");
        go.SetActive(false);
        UIResizablePanel resizable = go.AddComponent<UIResizablePanel>();
        resizable.Width_16_10 = 700f;
        resizable.FreeResolutionMatching = freeMatching;
        resizable.KeepStartPoint = keepStartPoint;
        resizable.ShopCamera = new GameObject("ShopCamera").AddComponent<Camera>();
        // Only x and z of this clip range are expected to change with the screen ratio; y and w
        // stay 20 and 400.
        go.GetComponent<UIPanel>().clipRange = new Vector4(10f, 20f, 100f, 400f);
        new GameObject("MercenaryGrid").transform.parent = go.transform;
        go.SetActive(true);
        EngineHost.Frame(0.1f);
        return resizable;
    }

    [Fact]
    public void TheShopPanelFitsTheScreenRatio()
    {
        // At 16:9 the clip widens from 100 to 800 with x at 155, and the grid moves to (-360,
        // 35.5).
        UIResizablePanel panel = Panel(1280, 720);

        Vector4 clip = panel.GetComponent<UIPanel>().clipRange;
        // Compared as strings, which round the components.
        Assert.Equal(new Vector4(155f, 20f, 800f, 400f).ToString(), clip.ToString());
        Assert.Equal(new Vector3(-360f, 35.5f, 0f), panel.transform.Find("MercenaryGrid").localPosition);
    }

    [Fact]
    public void EachRatioHasItsWidthAndGridPlace()
    {
        // At 4:3 the width is 510 with x kept at 10, and the grid sits at -240.
        UIResizablePanel square = Panel(1024, 768);
        Assert.Equal(510f, square.GetComponent<UIPanel>().clipRange.z);
        Assert.Equal(10f, square.GetComponent<UIPanel>().clipRange.x);
        Assert.Equal(-240f, square.transform.Find("MercenaryGrid").localPosition.x);

        // With KeepStartPoint off, this portrait screen uses Width_16_10 (700) as the width, and
        // the grid sits at -300.
        UIResizablePanel wide = Panel(800, 1280, false, false);
        Assert.Equal(700f, wide.GetComponent<UIPanel>().clipRange.z);
        Assert.Equal(10f, wide.GetComponent<UIPanel>().clipRange.x);
        Assert.Equal(-300f, wide.transform.Find("MercenaryGrid").localPosition.x);

        UIResizablePanel free = Panel(1280, 720, true, false);
        // Free matching scales a 1000 base by (16/9)/(4/3), so the width is about 1333.33.
        Assert.Equal(1000f * (16f / 9f) / (4f / 3f), free.GetComponent<UIPanel>().clipRange.z, 2);
    }

    [Fact]
    public void InputDriversReadThePointerEachFrame()
    {
        GameObject go = new GameObject("Inputs");
        InputsMonoBehaviour driver = go.AddComponent<InputsMonoBehaviour>();
        MenusManager.Instance.IsUsed = true;

        // A held mouse button counts as screen input 0, at the mouse position.
        EngineHost.SetMouse(new Vector2(100f, 200f), true);
        EngineHost.Frame(0.1f);
        Assert.True(InputsManager.Instance.InputScreen0.IsDown);
        Assert.Equal(new Vector2(100f, 200f), InputsManager.Instance.InputScreen0.Position);

        // A moved touch overrides the pointer position; an ended touch releases it.
        EngineHost.SetTouches(new Touch { position = new Vector2(5f, 6f), phase = TouchPhase.Moved });
        EngineHost.Frame(0.1f);
        Assert.Equal(new Vector2(5f, 6f), InputsManager.Instance.InputScreen0.Position);

        EngineHost.SetTouches(new Touch { position = new Vector2(5f, 6f), phase = TouchPhase.Ended });
        EngineHost.Frame(0.1f);
        Assert.False(InputsManager.Instance.InputScreen0.IsDown);
        // The menu flag stays set until m_UpdateMenuToo lets the driver reset it on the next
        // frame.
        Assert.True(MenusManager.Instance.IsUsed);

        driver.m_UpdateMenuToo = true;
        EngineHost.Frame(0.1f);
        Assert.False(MenusManager.Instance.IsUsed);
    }

    [Fact]
    public void SmallWidgetsAnswerTheirEvents()
    {
        GameObject booster = new GameObject("Booster");
        BoosterSelector selector = booster.AddComponent<BoosterSelector>();
        UISprite icon = new GameObject("Icon").AddComponent<UISprite>();
        UILabel price = new GameObject("Price").AddComponent<UILabel>();
        icon.transform.parent = booster.transform;
        price.transform.parent = icon.transform;
        ((ICustomDraggable)selector).OutOfPanelAction();
        // Leaving the panel fades the icon and the price label nested under it; InPanelAction
        // brings the price back to 1.
        Assert.Equal(0f, icon.alpha);
        Assert.Equal(0f, price.alpha);
        selector.InPanelAction();
        Assert.Equal(1f, price.alpha);

        GameObject button = new GameObject("Button");
        UISprite background = button.AddComponent<UISprite>();
        background.color = Color.white;
        button.AddComponent<UIButton>().isEnabled = false;
        button.AddComponent<AndroidElement>();
        // AndroidElement greys the background of a disabled button as soon as it is added, and
        // OnClick restores white.
        Assert.Equal(Color.grey, background.color);
        button.SendMessage("OnClick");
        Assert.Equal(Color.white, background.color);

        ColorListSelector picker = new GameObject("Picker").AddComponent<ColorListSelector>();
        ChangeColorSelectionTarget enemy = new GameObject("Enemy").AddComponent<ChangeColorSelectionTarget>();
        enemy.m_colorSelector = picker;
        enemy.setEnemyForColorSelector = true;
        // Only a press, not a release, makes the picker edit the enemy colour.
        enemy.SendMessage("OnPress", false, SendMessageOptions.DontRequireReceiver);
        Assert.False(picker.EditEnemyColor);
        enemy.SendMessage("OnPress", true, SendMessageOptions.DontRequireReceiver);
        Assert.True(picker.EditEnemyColor);

        GameObject shownPanel = new GameObject("Panel");
        TweenAlpha fade = TweenAlpha.Begin(shownPanel.AddComponent<UISprite>().gameObject, 0.5f, 0f);
        // After a full second the 0.5 s fade has finished and left the sprite at alpha 0.
        EngineHost.Run(1f);
        CallBackHideTweens hide = new GameObject("Hide").AddComponent<CallBackHideTweens>();
        hide.m_panelManager = new GameObject("Panels").AddComponent<UIPanelManager>();
        hide.panelViewer = shownPanel;
        // OnClick re-enables the panel's existing TweenAlpha; a quarter second later the alpha is
        // between 0.3 and 0.7.
        hide.gameObject.SendMessage("OnClick");
        Assert.True(fade.enabled);
        EngineHost.Run(0.25f);
        Assert.InRange(shownPanel.GetComponent<UISprite>().alpha, 0.3f, 0.7f);
    }
}
