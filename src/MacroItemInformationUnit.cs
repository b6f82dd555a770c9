using UnityEngine;

/// <summary>
/// Plain data holding the macro tile index for an item.
/// </summary>
public class MacroItemInformationUnit 
{
    // Begin attributes
    public int MacroTileIndex;
    // End attributes
    public MacroItemInformationUnit()
    {
    }
}
