/*
 * Unity component marking an object with a macro tile index and land flag.
 */
using UnityEngine;

public class MacroItemInformation : MonoBehaviour 
{
    // Begin attributes
    public int MacroTileIndex;
    public bool LandItem;
    // End attributes
    public MacroItemInformation()
    {
    }
}
