using UnityEngine;

/// <summary>
/// A unit on the battlefield, in a squad of a team: where it stands and goes, its life, and its death.
/// </summary>
public class Unit
{
    public GameObject GameObject;
    public Vector3 Position;
    public Vector3 WantedDestination;
    public Vector3 Destination;
    public int Life;
    public int InitialLife;
    public bool IsLeader;
    public bool IsDead;
    public bool Invulnerable;
    public bool Focusable = true;
    public GameObject Flag;
    public Squad Squad;
    public int Team;
    public float UnitSizeX;
    public float UnitSizeY;
    public Vector3 DrawingOffset;

    protected TeamInformation m_teamInformation;

    public TeamInformation TeamInformation
    {
        get { return m_teamInformation; }
    }

    /// <summary>
    /// Where shots aim: the middle of the unit's height.
    /// </summary>
    public Vector3 GetHitPosition()
    {
        return Position + new Vector3(0f, UnitSizeY / 2f, 0f);
    }

    /// <summary>
    /// Takes the damage unless dead or invulnerable; at 0 life the unit dies.
    /// </summary>
    public void Hit(int damage)
    {
        if (IsDead || Invulnerable)
        {
            return;
        }
        Life = Mathf.Max(0, Life - damage);
        if (Life == 0)
        {
            IsDead = true;
            InternalKill();
        }
    }

    public virtual bool SetDestination(ref Vector3 destination)
    {
        Destination = destination;
        return true;
    }

    /// <summary>
    /// Takes the unit off the battlefield: out of its squad, its object destroyed.
    /// </summary>
    public void Destroy()
    {
        if (Squad != null)
        {
            Squad.Remove(this);
        }
        if (GameObject != null)
        {
            Object.Destroy(GameObject);
        }
    }

    protected virtual void InternalKill()
    {
        Destroy();
    }
}
