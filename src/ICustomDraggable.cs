/// <summary>
/// An item of a custom scroll panel, told when it leaves or enters the clip area, when the panel
/// scrolls and when it nears the border.
/// </summary>
public interface ICustomDraggable
{
    void OutOfPanelAction();

    void InPanelAction();

    void OnVerticalScroll();

    void OnHorizontalScroll();

    void InBorder(float borderRatio);

    void NeedUpdate();
}
