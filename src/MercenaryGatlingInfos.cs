/*
 * Tuning for a gatling mercenary: life, pause after shooting, damage and range per shot.
 */
using UnityEngine;

[System.Serializable]
public class MercenaryGatlingInfos : MercenaryBehaviorInfos
{
    public int Life = 0;
    public float SleepAfterShoot;
    public int DamagePerShot;
    public float RangePerShot;
}
