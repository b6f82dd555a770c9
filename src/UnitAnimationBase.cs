/// <summary>
/// An animation of a unit: it steps over its duration, then ends.
/// </summary>
public abstract class UnitAnimationBase
{
    public string Name;
    public float Duration;

    protected Unit m_unit;
    private float m_time;

    protected UnitAnimationBase(string name, float duration)
    {
        Name = name;
        Duration = duration;
    }

    public void Initialise(Unit unit)
    {
        m_unit = unit;
    }

    /// <summary>
    /// Moves the animation on by deltaTime; returns true once it has ended.
    /// </summary>
    public bool Step(Unit unit, float deltaTime)
    {
        if (m_unit == null)
        {
            Initialise(unit);
        }
        m_time += deltaTime;
        bool ended = m_time >= Duration;
        Apply(ended ? 1f : m_time / Duration);
        if (ended)
        {
            End();
        }
        return ended;
    }

    protected abstract void Apply(float ratio);

    protected virtual void End()
    {
    }
}
