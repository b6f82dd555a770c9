using UnityEngine;

/// <summary>
/// The lock icon of a locked tile; it pulses through its TweenScale.
/// </summary>
public class Lock : MonoBehaviour
{
    public void StopPulse()
    {
        GetComponent<TweenScale>().enabled = false;
    }

    public void StartPulse()
    {
        GetComponent<TweenScale>().enabled = true;
    }
}
