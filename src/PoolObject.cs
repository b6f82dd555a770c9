using UnityEngine;

/// <summary>
/// An object that belongs to a pool: instead of being destroyed it is handed back, deactivated for reuse.
/// </summary>
public class PoolObject : MonoBehaviour
{
    public void Despawn()
    {
        gameObject.SetActive(false);
    }
}
