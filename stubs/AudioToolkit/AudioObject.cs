// Stand-in for the audio toolkit's AudioObject: one item that plays. Nothing is heard (a device); it keeps
// its id, volume and the time it has played, which runs with the clock from its start time.
using UnityEngine;

public class AudioObject : MonoBehaviour
{
    public string audioID;
    public float volume = 1f;
    private float m_startTime;
    private float m_startClock;

    internal void Begin(string id, float itemVolume, float delay, float startTime)
    {
        audioID = id;
        volume = itemVolume;
        m_startTime = startTime;
        m_startClock = Time.time + delay;
    }

    public float audioTime
    {
        get { return m_startTime + Mathf.Max(0f, Time.time - m_startClock); }
    }

    public void Stop()
    {
        Object.Destroy(gameObject);
    }
}
