/*
 * Handles an NGUI press: on press-down only, switches the color selector's target using the enemy
 * flag.
 */
using UnityEngine;

public class ChangeColorSelectionTarget : MonoBehaviour 
{
    public ColorListSelector m_colorSelector;
    public bool setEnemyForColorSelector;
    // Begin attributes
    // End attributes

	void OnPress(bool isPressed)
	{
		if(!isPressed)
			return;

		m_colorSelector.ChangeColorTarget(this.setEnemyForColorSelector);
	}
}
