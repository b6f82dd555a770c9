// Stand-in for the audio toolkit's AudioController (a device: it keeps what plays, it makes no sound).
// One music at a time; category volumes are kept (the game's copy had SetCategoryVolume with a fade).
using System.Collections.Generic;
using UnityEngine;

public class AudioController : SingletonMonoBehaviour<AudioController>
{
    public bool DisableAudio;
    private bool m_persistent;
    private readonly Dictionary<string, float> m_categoryVolumes = new Dictionary<string, float>();
    private readonly List<AudioObject> m_playing = new List<AudioObject>();
    private AudioObject m_music;

    /// <summary>
    /// Every item id played, in order.
    /// </summary>
    public readonly List<string> PlayedItems = new List<string>();

    public bool Persistent
    {
        get { return m_persistent; }
        set
        {
            m_persistent = value;
            if (value)
            {
                Object.DontDestroyOnLoad(gameObject);
            }
        }
    }

    public AudioObject CurrentMusic
    {
        get { return m_music == null ? null : m_music; }
    }

    public List<AudioObject> Playing
    {
        get { return m_playing.FindAll(audio => audio != null); }
    }

    public float GetCategoryVolume(string name)
    {
        float volume;
        return m_categoryVolumes.TryGetValue(name, out volume) ? volume : 1f;
    }

    public static AudioObject Play(string audioID)
    {
        return Start(audioID, 1f, 0f, 0f);
    }

    public static AudioObject PlayMusic(string audioID, float volume, float delay, float startTime)
    {
        AudioController controller = Instance;
        if (controller != null && controller.m_music != null)
        {
            controller.m_playing.Remove(controller.m_music);
            controller.m_music.Stop();
        }
        AudioObject music = Start(audioID, volume, delay, startTime);
        if (controller != null)
        {
            controller.m_music = music;
        }
        return music;
    }

    public static bool Stop(string audioID)
    {
        AudioController controller = Instance;
        if (controller == null)
        {
            return false;
        }
        List<AudioObject> stopped = controller.Playing.FindAll(audio => audio.audioID == audioID);
        foreach (AudioObject audio in stopped)
        {
            controller.m_playing.Remove(audio);
            audio.Stop();
        }
        return stopped.Count > 0;
    }

    /// <summary>
    /// fadeTime and ignoreTimeScale are ignored and the volume is stored at once, whereas the audio
    /// toolkit fades to it over fadeTime.
    /// </summary>
    public static void SetCategoryVolume(string name, float volume, float fadeTime, bool ignoreTimeScale)
    {
        AudioController controller = Instance;
        if (controller != null)
        {
            controller.m_categoryVolumes[name] = volume;
        }
    }

    private static AudioObject Start(string audioID, float volume, float delay, float startTime)
    {
        AudioController controller = Instance;
        if (controller == null || controller.DisableAudio)
        {
            return null;
        }
        GameObject item = new GameObject("AudioObject:" + audioID);
        item.transform.parent = controller.transform;
        AudioObject audio = item.AddComponent<AudioObject>();
        audio.Begin(audioID, volume, delay, startTime);
        controller.PlayedItems.Add(audioID);
        controller.m_playing.Add(audio);
        return audio;
    }
}
