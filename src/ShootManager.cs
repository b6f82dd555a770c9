using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The shots of the battle: each flies to its target and, on arrival, hits it for its damage and the units
/// of its squad around it for the area damage.
/// </summary>
public class ShootManager : MonoBehaviour
{
    private class Shot
    {
        public Unit Target;
        public int Damage;
        public int AreaDamage;
        public float TimeLeft;
        public string Name;
    }

    private const float ShotSpeed = 40f;
    private const float AreaRadius = 1.5f;

    public static ShootManager Instance;

    private readonly List<Shot> m_shots = new List<Shot>();

    void Awake()
    {
        Instance = this;
    }

    public void AddShoot(Vector3 from, int team, Unit target, int damage, int areaDamage, float distance, Vector3 direction,
        float angularSpeed, int tileIndex, int layer, string shootName)
    {
        m_shots.Add(new Shot { Target = target, Damage = damage, AreaDamage = areaDamage, TimeLeft = distance / ShotSpeed, Name = shootName });
    }

    void Update()
    {
        foreach (Shot shot in m_shots.ToArray())
        {
            shot.TimeLeft -= Time.deltaTime;
            if (shot.TimeLeft > 0f)
            {
                continue;
            }
            m_shots.Remove(shot);
            if (shot.Target.Squad != null)
            {
                foreach (Unit unit in shot.Target.Squad.Units.ToArray())
                {
                    if (unit != shot.Target && Vector3.Distance(unit.Position, shot.Target.Position) < AreaRadius)
                    {
                        unit.Hit(shot.AreaDamage);
                    }
                }
            }
            shot.Target.Hit(shot.Damage);
        }
    }
}
