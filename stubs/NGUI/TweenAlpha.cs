// Stand-in for NGUI's TweenAlpha: tweens the alpha of the object's widget (or of the first one below it).
using UnityEngine;

public class TweenAlpha : UITweener
{
    public float from = 1f;
    public float to = 1f;

    public float alpha
    {
        get { return Widget != null ? Widget.alpha : 1f; }
        set
        {
            if (Widget != null)
            {
                Widget.alpha = value;
            }
        }
    }

    protected override void OnUpdate(float factor, bool isFinished)
    {
        alpha = from + (to - from) * factor;
    }

    public static TweenAlpha Begin(GameObject go, float duration, float alpha)
    {
        TweenAlpha comp = Begin<TweenAlpha>(go, duration);
        comp.from = comp.alpha;
        comp.to = alpha;
        return Finish(comp);
    }
}
