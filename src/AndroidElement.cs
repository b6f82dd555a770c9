/*
 * Refreshes the colour of the attached UIButton on click, if there is one.
 */
using UnityEngine;

public class AndroidElement : MonoBehaviour
{
	private void Awake()
	{
	}

	public void OnClick()
	{
		UIButton component = GetComponent<UIButton>();
		if (component != null)
		{
			component.UpdateColor(true, true);
		}
	}
}
