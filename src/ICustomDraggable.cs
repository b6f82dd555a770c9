/// <summary>
/// An item of a custom scroll panel, told when it leaves the clip area and when it needs an update.
/// </summary>
public interface ICustomDraggable
{
    void OutOfPanelAction();

    void NeedUpdate();
}
