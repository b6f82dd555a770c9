using System;
using System.Collections.Generic;
using System.IO;
using ChartboostSDK;
using UnityEngine;
using Xunit;

public class AdManagerTests : ServerTest
{
    private readonly List<string> m_events = new List<string>();
    private readonly AdManager m_ads;

    public AdManagerTests()
    {
        m_ads = new GameObject("AdManager", typeof(AdManager)).GetComponent<AdManager>();
        m_ads.InitializeAdProviders();
    }

    private void InitEvents()
    {
        m_ads.InitEvents(() => m_events.Add("start"), () => m_events.Add("end"), partner => m_events.Add("viewed " + partner));
    }

    [Fact]
    public void AnAdIsOfferedOnceTheCurrentProviderHasOneAndPlaysToItsEnd()
    {
        bool offered = false;
        Chartboost.MakeRewardedVideoAvailable();
        // Console.Out is swapped for a StringWriter only around Started and is put back before the
        // assertion, so the cache message can be checked without changing later output.
        TextWriter console = Console.Out;
        StringWriter log = new StringWriter();
        Console.SetOut(log);
        Chartboost.Started(true);
        Console.SetOut(console);
        Assert.Contains("CB cached video success for Level Complete", log.ToString());
        Assert.False(m_ads.IsAdAvailable());
        InitEvents();
        m_ads.PrepareAd(() => offered = true);
        // After 3.1 seconds of frames the offer callback has not run. After a further 3 seconds,
        // 6.1 in all, it has run and an ad is available.
        EngineHost.Run(3.1f);
        Assert.False(offered);
        EngineHost.Run(3f);
        Assert.True(offered);
        Assert.True(m_ads.IsAdAvailable());
        m_ads.ShowVideoAd();
        Assert.True(m_ads.IsAdAvailable());

        InitEvents();
        m_ads.ShowVideoAd();
        m_ads.ShowVideoAd();

        // The first show after the offer adds nothing to the log. The two shows after the second
        // InitEvents add one view and one end between them, and after that no ad is available.
        Assert.Equal(new[] { "viewed CHARTBOOST", "end" }, m_events);
        Assert.False(m_ads.IsAdAvailable());
    }

    [Fact]
    public void AVungleAdReportsItsViewFramesLaterAndAMissingAdStillEnds()
    {
        InitEvents();
        m_ads.ShowVideoAd();
        // With no ad made available, a show fires only the end callback, and it does so at once,
        // without any frame passing.
        Assert.Equal(new[] { "end" }, m_events);

        Vungle.MakeAdAvailable();
        InitEvents();
        m_ads.ShowVideoAd();
        Assert.Equal(new[] { "end", "start" }, m_events);
        EngineHost.Run(0.1f);

        Assert.Equal(new[] { "end", "start", "viewed VUNGLE", "end" }, m_events);

        Vungle.MakeAdAvailable(20.0);
        InitEvents();
        m_ads.ShowVideoAd();
        EngineHost.Run(0.1f);
        // For an ad made available with 20.0, 0.1 seconds of frames after the show add start and
        // end but no "viewed VUNGLE" entry.
        Assert.Equal(new[] { "end", "start", "viewed VUNGLE", "end", "start", "end" }, m_events);
    }
}
