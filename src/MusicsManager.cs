/*
 * Chooses and plays each scene's music through AudioController, switching between an A (main) and
 * B (secondary) track of the same piece while keeping the playback position. Each play request
 * first records its settings in the m_audio fields, and _StartMusic reads them when it actually
 * starts. While a start is pending, later requests only update those fields. Pausing saves the
 * current track and position into the same fields so that resuming restarts from there. Scenes not
 * listed in NewMusics get a numbered track picked at random.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MusicsManager : MonoBehaviour
{
	public static MusicsManager Instance;

	/// <summary>
	/// Numbers substituted for X in DefaultMusic's track names.
	/// </summary>
	public List<int> IndexRandomMusic = new List<int>
	{
		1,
		3,
		5,
		6,
		7
	};

	public List<MusicInfos> Musics;

	public List<MusicInfos> NewMusics;

	public MusicInfos DefaultMusic;

	private MusicInfos m_currentMusic;

	private bool m_paused;

	/// <summary>
	/// True while _StartMusic is waiting or starting a track; a start request during that time only
	/// updates the stored settings.
	/// </summary>
	private bool m_lockPlayMusic;

	/// <summary>
	/// After a start, only one of m_mainMusic and m_secondaryMusic is set, which tells which track
	/// is playing.
	/// </summary>
	private AudioObject m_mainMusic;

	private AudioObject m_secondaryMusic;

	private string m_audioID;

	private float m_volume;

	private float m_delay;

	private float m_currentTime;

	private bool m_playSecondary;

	private void Awake()
	{
		Instance = this;
	}

	private void OnDestroy()
	{
		Instance = null;
	}

	public void PlayNormalMusic(string levelName = "", bool restart = false)
	{
		if (SingletonMonoBehaviour<AudioController>.Instance.DisableAudio)
		{
			return;
		}
		ResetVolumes();
		MusicInfos infos;
		if (string.IsNullOrEmpty(levelName))
		{
			infos = m_currentMusic;
		}
		else
		{
			// Called to set m_currentMusic; with an empty name the previous scene's music is
			// reused.
			GetMusicInfos(levelName);
			infos = m_currentMusic;
		}
		// Coming back from the secondary track keeps its position, e.g. B at 42.5 seconds starts A
		// at 42.5; a restart, or no secondary track, starts A from 0.
		if (m_secondaryMusic == null || restart)
		{
			SetAudioSettings(infos.AudioItemA, 1f, 0f, 0f, playSecondary: false);
		}
		else
		{
			SetAudioSettings(infos.AudioItemA, 1f, 0f, m_secondaryMusic.audioTime, playSecondary: false);
		}
		StartMusic();
		// If the start is still waiting, the lock is set and m_mainMusic can still be null, so the
		// error is logged only when no start is pending.
		if (m_mainMusic == null && !m_lockPlayMusic)
		{
			Logger.LogError("can't find music : |" + infos.AudioItemA + "|", LogLevel.Normal, "NONE");
		}
	}

	public void PlaySecondaryMusic()
	{
		if (SingletonMonoBehaviour<AudioController>.Instance.DisableAudio)
		{
			return;
		}
		ResetVolumes();
		// Skipped when the stored settings already point at the secondary track.
		if (!m_playSecondary)
		{
			if (m_currentMusic != null)
			{
				if (m_mainMusic != null)
				{
					SetAudioSettings(m_currentMusic.AudioItemB, 1f, 0f, m_mainMusic.audioTime, playSecondary: true);
				}
				else
				{
					SetAudioSettings(m_currentMusic.AudioItemB, 1f, 0f, 0f, playSecondary: true);
				}
				StartMusic();
			}
		}
	}

	private void StartMusic()
	{
		StartMusic(m_audioID, m_volume, m_delay, m_currentTime, m_playSecondary);
	}

	private void StartMusic(string audioID, float volume = 1f, float delay = 0f, float startTime = 0f, bool playSecondary = false)
	{
		// Stores the settings again so that _StartMusic, which reads the fields, uses them even
		// after a wait.
		SetAudioSettings(audioID, volume, delay, startTime, playSecondary);
		if (!m_lockPlayMusic)
		{
			StartCoroutine(_StartMusic(delay));
		}
	}

	private IEnumerator _StartMusic(float delay)
	{
		m_lockPlayMusic = true;
		// Waits while power-up music plays, polling every 0.1 seconds, then 2 more seconds;
		// settings changed during the wait are the ones used.
		if (PowerUpsManager.PlayingPowerUpMusic > 0)
		{
			while (PowerUpsManager.PlayingPowerUpMusic > 0)
			{
				yield return new WaitForSeconds(0.1f);
			}
			yield return new WaitForSeconds(2f);
		}
		if (!m_playSecondary)
		{
			// Clearing the other reference marks which track is now current for pausing and
			// switching.
			m_mainMusic = AudioController.PlayMusic(m_audioID, m_volume, delay, m_currentTime);
			m_secondaryMusic = null;
		}
		else
		{
			m_secondaryMusic = AudioController.PlayMusic(m_audioID, m_volume, delay, m_currentTime);
			m_mainMusic = null;
		}
		m_lockPlayMusic = false;
	}

	private void SetAudioSettings(string audioID, float volume, float delay, float startTime, bool playSecondary)
	{
		m_audioID = audioID;
		m_volume = volume;
		m_delay = delay;
		m_currentTime = startTime;
		m_playSecondary = playSecondary;
	}

	public void PauseCurrentMusic()
	{
		if (SingletonMonoBehaviour<AudioController>.Instance.DisableAudio)
		{
			return;
		}
		if (m_currentMusic != null)
		{
			if (m_mainMusic != null)
			{
				// Only the track and position are saved; nothing here stops playback.
				SetAudioSettings(m_currentMusic.AudioItemA, m_volume, 0f, m_mainMusic.audioTime, playSecondary: false);
			}
			else if (m_secondaryMusic != null)
			{
				SetAudioSettings(m_currentMusic.AudioItemB, m_volume, 0f, m_secondaryMusic.audioTime, playSecondary: true);
			}
			m_paused = true;
		}
	}

	public void ResumeCurrentMusic()
	{
		// Restarts from the saved settings, and only after a pause.
		if (!SingletonMonoBehaviour<AudioController>.Instance.DisableAudio && m_paused)
		{
			StartMusic();
			m_paused = false;
		}
	}

	public void ResetVolumes()
	{
		if (!SingletonMonoBehaviour<AudioController>.Instance.DisableAudio)
		{
			SetMusicVolume();
			SetFXVolume();
			// Sets the lowercase categories to a fixed 0.8 over 0.1 seconds.
			AudioController.SetCategoryVolume("musics", 0.8f, 0.1f, ignoreTimeScale: true);
			AudioController.SetCategoryVolume("foleys", 0.8f, 0.1f, ignoreTimeScale: true);
			AudioController.SetCategoryVolume("misc", 0.8f, 0.1f, ignoreTimeScale: true);
		}
	}

	public void SetMusicVolume()
	{
		if (!SingletonMonoBehaviour<AudioController>.Instance.DisableAudio)
		{
			// Uses the stored MusicVolume preference, with full volume 1 as the default.
			AudioController.SetCategoryVolume("Musics", PlayerPrefs.GetFloat("MusicVolume", 1f), 0.1f, ignoreTimeScale: true);
		}
	}

	public void SetFXVolume()
	{
		if (!SingletonMonoBehaviour<AudioController>.Instance.DisableAudio)
		{
			AudioController.SetCategoryVolume("Sounds", PlayerPrefs.GetFloat("FXVolume", 1f), 0.1f, ignoreTimeScale: true);
		}
	}

	private MusicInfos GetMusicInfos(string levelName)
	{
		// A scene listed in NewMusics always wins and becomes the current music.
		foreach (MusicInfos newMusic in NewMusics)
		{
			if (newMusic.SceneName == levelName)
			{
				m_currentMusic = newMusic;
				return newMusic;
			}
		}
		// When no entry matches the scene, a track is built from the default, once per scene. For
		// example, if the pick is 5, a default name "Music_X" becomes "Music_5", and the A and B
		// tracks use the same number.
		if (m_currentMusic != null && m_currentMusic.SceneName == levelName)
		{
			return m_currentMusic;
		}
		MusicInfos musicInfos = new MusicInfos();
		musicInfos.SceneName = levelName;
		musicInfos.Ambiance = DefaultMusic.Ambiance;
		musicInfos.Crossfade = DefaultMusic.Crossfade;
		// Unity's integer Random.Range excludes the upper bound, so any index in the list can be
		// picked.
		string musicNumber = IndexRandomMusic[Random.Range(0, IndexRandomMusic.Count)].ToString();
		musicInfos.AudioItemA = DefaultMusic.AudioItemA.Replace("X", musicNumber);
		musicInfos.AudioItemB = DefaultMusic.AudioItemB.Replace("X", musicNumber);
		m_currentMusic = musicInfos;
		return musicInfos;
	}
}
