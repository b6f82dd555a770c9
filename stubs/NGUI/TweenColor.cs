// Stand-in for NGUI's TweenColor: tweens the colour of the object's widget (or of the first one below it).
using UnityEngine;

public class TweenColor : UITweener
{
    public Color from = Color.white;
    public Color to = Color.white;

    public Color color
    {
        get { return Widget != null ? Widget.color : Color.white; }
        set
        {
            if (Widget != null)
            {
                Widget.color = value;
            }
        }
    }

    protected override void OnUpdate(float factor, bool isFinished)
    {
        color = Color.Lerp(from, to, factor);
    }

    public static TweenColor Begin(GameObject go, float duration, Color color)
    {
        TweenColor comp = Begin<TweenColor>(go, duration);
        comp.from = comp.color;
        comp.to = color;
        return Finish(comp);
    }
}
