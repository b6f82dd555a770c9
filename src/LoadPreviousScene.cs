/*
 * On press, returns to ScenesManager.LastScene, or to CreationMap when none is recorded.
 */
using UnityEngine;

public class LoadPreviousScene : MonoBehaviour
{
	public void OnPress(bool isPressed)
	{
		if (isPressed)
		{
			if (string.IsNullOrEmpty(ScenesManager.LastScene))
			{
				Application.LoadLevel("CreationMap");
			}
			else
			{
				Application.LoadLevel(ScenesManager.LastScene);
			}
		}
	}
}
