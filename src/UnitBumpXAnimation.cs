using UnityEngine;

/// <summary>
/// A short sideways bump of the unit's drawing, as when it throws.
/// </summary>
public class UnitBumpXAnimation : UnitAnimationBase
{
    private const float Amplitude = 0.5f;

    public UnitBumpXAnimation(string name, float duration) : base(name, duration)
    {
    }

    protected override void Apply(float ratio)
    {
        m_unit.DrawingOffset.x = Mathf.Sin(ratio * Mathf.PI) * Amplitude;
    }
}
