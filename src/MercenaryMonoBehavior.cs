using UnityEngine;

/// <summary>
/// On a mercenary's object: the catalogue entry it was hired from.
/// </summary>
public class MercenaryMonoBehavior : MonoBehaviour
{
    public MercenariesManager.MercenaryInfos Infos;
}
