using UnityEngine;

/// <summary>
/// The building map's feedback when a territory is chosen.
/// </summary>
public static class ChooseTerritoryFeedback
{
    /// <summary>
    /// The decoration's height grows from scaleY back to its own along the curve.
    /// </summary>
    public static void DecorationBumpScale(GameObject deco, float duration, float scaleY, UISprite sprite, AnimationCurve curve)
    {
        Vector3 scale = deco.transform.localScale;
        TweenScale tween = TweenScale.Begin(deco, duration, scale);
        tween.from = new Vector3(scale.x, scaleY, scale.z);
        tween.animationCurve = curve;
    }
}
