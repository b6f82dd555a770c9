/*
 * Activates its GameObject and keeps it alive across scene loads.
 */
using UnityEngine;

public class AndroidNativeParent : MonoBehaviour
{
	private void Awake()
	{
		gameObject.SetActive(true);
		DontDestroyOnLoad(gameObject);
	}
}
