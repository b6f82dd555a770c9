/// <summary>
/// A position tween made for 16:9 screens, whose distance follows the screen's ratio.
/// </summary>
public class TweenPositionUnit : TweenPosition
{
    /// <summary>
    /// Scales the distance from `from` to `to` by the screen's ratio to 16:9.
    /// </summary>
    public void setScreenRatio(float ratio)
    {
        to = from + (to - from) * ratio;
    }
}
