using System.Linq;
using UnityEngine;

/// <summary>
/// A Boomer's bomb: thrown at a turtle, it damages every turtle of that turtle's line when it lands.
/// </summary>
public class BoomerBomb : Projectile
{
    public int DamageStrenght;
    public Unit Owner;

    private Turtle m_target;

    public void Throw(Turtle target)
    {
        m_target = target;
    }

    void Update()
    {
        if (m_target == null || !MoveTo(m_target.Position))
        {
            return;
        }
        foreach (Turtle turtle in m_target.TurtleSquad.Units.OfType<Turtle>().Where(t => t.Line == m_target.Line).ToArray())
        {
            turtle.Hit(DamageStrenght);
        }
        Destroy(gameObject);
    }
}
