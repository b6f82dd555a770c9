/*
 * Ensures a single AudioController exists: the first scene without one creates it from the prefab,
 * marks it persistent, keeps it across loads and names it after that scene.
 */
using UnityEngine;

public class AudioChecker : MonoBehaviour
{
	public GameObject PrefabAudioController;

	private void Awake()
	{
		if (!SingletonMonoBehaviour<AudioController>.DoesInstanceExist())
		{
			SingletonMonoBehaviour<AudioController>.SetSingletonAutoCreate(PrefabAudioController);
			SingletonMonoBehaviour<AudioController>.Instance.Persistent = true;
			Object.DontDestroyOnLoad(SingletonMonoBehaviour<AudioController>.Instance.gameObject);
			SingletonMonoBehaviour<AudioController>.Instance.gameObject.name = "AudioController " + Application.loadedLevelName;
		}
	}
}
