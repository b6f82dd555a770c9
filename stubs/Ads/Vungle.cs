// Stand-in for the Vungle SDK (an ad service): no ad until the host's or a test's own MakeAdAvailable call;
// playAd then plays one, watched for as long as that call said, and raises its events in order.
using System;
using System.Collections.Generic;

public static class Vungle
{
    private const double AdLength = 30.0;
    private static readonly Queue<double> s_adsAvailable = new Queue<double>();

    public static event Action onAdStartedEvent;
    public static event Action onAdEndedEvent;
    public static event Action<double, double> onAdViewedEvent;
    public static event Action<string> onLogEvent;

    /// <summary>
    /// Host API: one more ad can be played; the viewer watches that many of its seconds (all of them by default).
    /// </summary>
    public static void MakeAdAvailable(double watchedSeconds = AdLength)
    {
        s_adsAvailable.Enqueue(watchedSeconds);
    }

    /// <summary>
    /// Host API: no ad and no listener, as when the program starts.
    /// </summary>
    public static void Reset()
    {
        s_adsAvailable.Clear();
        onAdStartedEvent = null;
        onAdEndedEvent = null;
        onAdViewedEvent = null;
        onLogEvent = null;
    }

    public static void init(string androidAppId, string iosAppId)
    {
        if (onLogEvent != null)
        {
            onLogEvent("init " + androidAppId);
        }
    }

    public static bool isAdvertAvailable()
    {
        return s_adsAvailable.Count > 0;
    }

    public static void playAd(bool incentivized, string user, int orientation = 6)
    {
        if (s_adsAvailable.Count == 0)
        {
            return;
        }
        double watched = s_adsAvailable.Dequeue();
        if (onAdStartedEvent != null)
        {
            onAdStartedEvent();
        }
        if (onAdViewedEvent != null)
        {
            onAdViewedEvent(watched, AdLength);
        }
        if (onAdEndedEvent != null)
        {
            onAdEndedEvent();
        }
    }
}
