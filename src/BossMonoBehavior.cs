using UnityEngine;

/// <summary>
/// A boss's parts (legs, cannons, long cannon) and the upgrades of its cannons.
/// </summary>
public class BossMonoBehavior : MonoBehaviour
{
    public BossPart Legs;
    public BossPart LongCannon;
    public BossPart[] Cannons = new BossPart[2];
    public Pod.UpgradeId UpgradeCannon0;
    public Pod.UpgradeId UpgradeCannon1;
    public Pod.UpgradeId UpgradeLongCannon;
}
