/*
 * Base tuning shared by mercenaries; RangeModifierSpecialWeapon scales special-weapon range.
 */
using UnityEngine;

public class MercenaryBehaviorInfos
{
    public float RangeModifierSpecialWeapon = 1.0f;
}
