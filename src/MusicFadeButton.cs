/*
 * Button hooks that switch MusicsManager between a level's main track and its secondary track.
 */
using UnityEngine;

public class MusicFadeButton : MonoBehaviour
{
	public string LevelName;

	public void PlayMainMusic()
	{
		MusicsManager.Instance.PlayNormalMusic(LevelName);
	}

	public void PlaySecondMusic()
	{
		MusicsManager.Instance.PlaySecondaryMusic();
	}
}
