using UnityEngine;

/// <summary>
/// A mercenary falls (thrown aside when ejected) and fades out; when it revives, it comes back at the end.
/// </summary>
public class UnitMercenaryDeathAnimation : UnitAnimationBase
{
    private readonly bool m_revive;
    private readonly bool m_ejection;

    public UnitMercenaryDeathAnimation(string name, bool revive, bool ejection) : base(name, revive ? 2.7f : 0.6f)
    {
        m_revive = revive;
        m_ejection = ejection;
    }

    protected override void Apply(float ratio)
    {
        Soldier soldier = (Soldier)m_unit;
        soldier.Sprite.SetColor(new Color(0f, 0f, 0f, 1f - ratio));
        if (m_ejection)
        {
            soldier.DrawingOffset.x = ratio * soldier.UnitSizeX;
        }
    }

    protected override void End()
    {
        if (m_revive)
        {
            ((Soldier)m_unit).Sprite.SetColor(Color.black);
            ((Mercenary)m_unit).ReviveCallBack();
        }
    }
}
