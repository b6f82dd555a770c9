// Stand-in for NGUI's TweenScale: tweens the local scale. BeginCreate (the game's addition) always adds
// a new tween instead of reusing the object's.
using UnityEngine;

public class TweenScale : UITweener
{
    public Vector3 from = Vector3.one;
    public Vector3 to = Vector3.one;

    protected override void OnUpdate(float factor, bool isFinished)
    {
        transform.localScale = from + (to - from) * factor;
    }

    public static TweenScale Begin(GameObject go, float duration, Vector3 scale)
    {
        return Setup(Begin<TweenScale>(go, duration), scale);
    }

    public static TweenScale BeginCreate(GameObject go, float duration, Vector3 scale)
    {
        return Setup(Restart(go.AddComponent<TweenScale>(), duration), scale);
    }

    private static TweenScale Setup(TweenScale comp, Vector3 scale)
    {
        comp.from = comp.transform.localScale;
        comp.to = scale;
        return Finish(comp);
    }
}
