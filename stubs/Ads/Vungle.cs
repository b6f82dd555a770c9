// Stand-in for the Vungle SDK (an ad service): no ad until the host's or a test's own MakeAdAvailable call;
// playAd then plays one to its end and raises its events in order.
using System;

public static class Vungle
{
    private const double AdLength = 30.0;
    private static int s_adsAvailable;

    public static event Action onAdStartedEvent;
    public static event Action onAdEndedEvent;
    public static event Action<double, double> onAdViewedEvent;
    public static event Action<string> onLogEvent;

    /// <summary>
    /// Host API: one more ad can be played.
    /// </summary>
    public static void MakeAdAvailable()
    {
        s_adsAvailable++;
    }

    /// <summary>
    /// Host API: no ad and no listener, as when the program starts.
    /// </summary>
    public static void Reset()
    {
        s_adsAvailable = 0;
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
        return s_adsAvailable > 0;
    }

    public static void playAd(bool incentivized, string user, int orientation = 6)
    {
        if (s_adsAvailable == 0)
        {
            return;
        }
        s_adsAvailable--;
        if (onAdStartedEvent != null)
        {
            onAdStartedEvent();
        }
        if (onAdViewedEvent != null)
        {
            onAdViewedEvent(AdLength, AdLength);
        }
        if (onAdEndedEvent != null)
        {
            onAdEndedEvent();
        }
    }
}
