/*
 * Tweens a UI widget's depth between two integers, rounding each interpolated step.
 */
using UnityEngine;

/// <summary>
/// The game's NGUI-style tween of a widget's depth.
/// </summary>
public class TweenDepth : UITweener
{
    public int from;
    public int to;

    protected override void OnUpdate(float factor, bool isFinished)
    {
        // Adding 0.5 before the cast rounds: from 0 to 10 at factor 0.46 gives 4.6 + 0.5 = 5.1, so
        // depth 5.
        Widget.depth = (int)(from + (to - from) * factor + 0.5f);
    }

    public static TweenDepth Begin(GameObject go, float duration, int depth)
    {
        TweenDepth comp = Begin<TweenDepth>(go, duration);
        comp.from = comp.Widget.depth;
        comp.to = depth;
        return Finish(comp);
    }
}
