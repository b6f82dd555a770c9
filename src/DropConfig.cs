using UnityEngine;

/// <summary>
/// What the battle drops (object "DropConfig"): the boosts dropped on tanks, none once the mercenary is lost.
/// </summary>
public class DropConfig : MonoBehaviour
{
    public int DropBoostOnTank;
}
