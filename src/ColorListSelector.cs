using UnityEngine;

/// <summary>
/// The colour picker: it edits the player's colour, or the enemy's.
/// </summary>
public class ColorListSelector : MonoBehaviour
{
    public bool EditEnemyColor;

    public void ChangeColorTarget(bool setEnemy)
    {
        EditEnemyColor = setEnemy;
    }
}
