using UnityEngine;

/// <summary>
/// Identifies an area by id. LockTerritoryObj is not serialized and is assigned at runtime.
/// </summary>
public class WildArea : MonoBehaviour
{
    public int AreaId;
    // Begin attributes
    [System.NonSerialized]
    [HideInInspector]
    public GameObject LockTerritoryObj;
    // End attributes
}
