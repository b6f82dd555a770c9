/*
 * Reports an Escape press this frame unless Blocked is set and force is false.
 */
using UnityEngine;

public class BackButtonHelper
{
    public static bool Blocked = false;

    public static bool IsBackDown(bool force = false)
    {
        if (Blocked && !force)
        {
            return false;
        }

        return Input.GetKeyDown(KeyCode.Escape);
    }
}
