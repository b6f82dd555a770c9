using UnityEngine;

/// <summary>
/// A mercenary's death blast: its sprite swells and fades over two seconds.
/// </summary>
public class UnitMercenaryExplosionAnimation : UnitAnimationBase
{
    public UnitMercenaryExplosionAnimation(string name) : base(name, 2f)
    {
    }

    protected override void Apply(float ratio)
    {
        Soldier soldier = (Soldier)m_unit;
        soldier.Sprite.SetColor(new Color(1f, 1f, 1f, 1f - ratio));
        soldier.DrawingOffset.y = ratio * soldier.UnitSizeY;
    }
}
