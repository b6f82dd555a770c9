/*
 * Wraps two rewarded-video SDKs, Vungle and Chartboost, behind one persistent singleton that
 * always points at a current provider. Callers run InitializeAdProviders once, call InitEvents to
 * hook their start, end and viewed callbacks to the current provider, then call PrepareAd.
 * PrepareAd starts a countdown in Update that either fires the availability callback or rotates to
 * the next provider and tries again. ShowVideoAd plays through the current provider and uses up
 * the event hookup, so InitEvents must be called again before each show. The callbacks are kept in
 * static events that the SDK handlers forward to.
 */
using ChartboostSDK;
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.Advertisements;

public class AdManager : MonoBehaviour
{
	private enum AdProvider
	{
		Vungle,
		Chartboost
	}

	private const string ZoneId = null;

	public static AdManager Instance;

	public event Action OnAdAvailable = delegate
	{
	};

	/// <summary>
	/// Seconds left before the next availability check; it counts down in Update only while
	/// m_preparingAd is set.
	/// </summary>
	private float m_availabilityTimer;

	/// <summary>
	/// Wait between checks: with 3 seconds, a prepare that finds nothing checks Vungle at 3
	/// seconds, then Chartboost at 6, and so on.
	/// </summary>
	private float m_availabilityTimeOut = 3f;

	/// <summary>
	/// Starts as Vungle, the first enum value, and is changed only by SwitchCurrentAdProvider.
	/// </summary>
	private AdProvider m_currentAdProvider;

	private bool m_preparingAd;

	/// <summary>
	/// Set by InitEvents and cleared by ShowVideoAd and SwitchCurrentAdProvider, so each show needs
	/// a fresh hookup for the current provider.
	/// </summary>
	private bool m_eventsInit;

	private static event Action m_onAdEndEvent;

	private static event Action m_onAdStartEvent;

	private static event Action<string> m_onVideoViewEvent;

	public void InitEvents(Action onAdStarted, Action onAdEnded, Action<string> onAdViewedEvent)
	{
		// Removes the current provider's handlers first, so repeated calls do not subscribe the
		// same methods twice.
		CleanCurrentProvider();
		switch (m_currentAdProvider)
		{
		case AdProvider.Vungle:
			Vungle.onAdViewedEvent += OnVungleVideoViewed;
			Vungle.onAdStartedEvent += onAdStarted;
			Vungle.onLogEvent += OnAdLog;
			// For Vungle only the start callback is subscribed directly; the end and viewed
			// callbacks are stored and fired from CheckEndVungle.
			m_onAdEndEvent = onAdEnded;
			m_onAdStartEvent = onAdStarted;
			m_onVideoViewEvent = onAdViewedEvent;
			break;
		case AdProvider.Chartboost:
			Chartboost.didCompleteRewardedVideo += OnChartBoostVideoViewed;
			Chartboost.didCloseRewardedVideo += OnChartBoostVideoClosed;
			Chartboost.didDismissRewardedVideo += OnChartBoostVideoDismissed;
			Chartboost.didDisplayRewardedVideo += OnChartBoostVideoDisplay;
			m_onAdEndEvent = onAdEnded;
			m_onAdStartEvent = onAdStarted;
			m_onVideoViewEvent = onAdViewedEvent;
			break;
		}
		m_eventsInit = true;
	}

	/// <summary>
	/// A Chartboost close counts as a full view: it reports the viewed event, ends the ad, and
	/// caches the next rewarded video at the same location so a later IsAdAvailable can succeed.
	/// </summary>
	private void OnChartBoostVideoClosed(CBLocation location)
	{
		if (m_onVideoViewEvent != null)
		{
			m_onVideoViewEvent("CHARTBOOST");
		}
		if (m_onAdEndEvent != null)
		{
			m_onAdEndEvent();
		}
		Chartboost.cacheRewardedVideo(CBLocation.LevelComplete);
	}

	private void OnChartBoostVideoViewed(CBLocation location, int reward)
	{
	}

	private void OnChartBoostVideoDismissed(CBLocation location)
	{
	}

	private void OnChartBoostVideoDisplay(CBLocation location)
	{
	}

	public void InitializeAdProviders()
	{
		// Initializes every provider up front, not just the current one, so rotation in Update can
		// find a ready ad.
		AdProvider[] values = (AdProvider[])Enum.GetValues(typeof(AdProvider));
		foreach (AdProvider value in values)
		{
			Initialize(value);
		}
	}

	public bool IsAdAvailable()
	{
		return IsAdAvailable(m_currentAdProvider);
	}

	public void PrepareAd(Action onAdAvailable)
	{
		// Replaces any earlier availability callback rather than adding to it; the first check
		// runs only after the full timeout.
		OnAdAvailable = onAdAvailable;
		m_preparingAd = true;
		m_availabilityTimer = m_availabilityTimeOut;
	}

	public void CancelPrepareAd()
	{
		m_preparingAd = false;
	}

	public void ShowVideoAd()
	{
		// Without InitEvents the end callback would never reach the caller, so the show is
		// refused.
		if (!m_eventsInit)
		{
			Logger.LogError("Ad events not init !", LogLevel.Normal, "NONE");
			return;
		}
		m_eventsInit = false;
		if (!IsAdAvailable(m_currentAdProvider))
		{
			Logger.LogError("Ad unaivalable for provider = " + m_currentAdProvider, LogLevel.Normal, "NONE");
			// Fires the end callback so the caller is not left waiting for an ad that will not
			// play.
			if (m_onAdEndEvent != null)
			{
				m_onAdEndEvent();
			}
		}
		else
		{
			ShowVideoAd(m_currentAdProvider);
		}
	}

	public void CleanCurrentProvider()
	{
		switch (m_currentAdProvider)
		{
		case AdProvider.Vungle:
			Vungle.onAdEndedEvent -= m_onAdEndEvent;
			Vungle.onAdViewedEvent -= OnVungleVideoViewed;
			Vungle.onAdStartedEvent -= m_onAdStartEvent;
			Vungle.onLogEvent -= OnAdLog;
			break;
		case AdProvider.Chartboost:
			Chartboost.didCompleteRewardedVideo -= OnChartBoostVideoViewed;
			Chartboost.didCloseRewardedVideo -= OnChartBoostVideoClosed;
			Chartboost.didDismissRewardedVideo -= OnChartBoostVideoDismissed;
			Chartboost.didDisplayRewardedVideo -= OnChartBoostVideoDisplay;
			break;
		}
	}

	/// <summary>
	/// Keeps the first instance across scene loads and destroys the GameObject of any later
	/// duplicate.
	/// </summary>
	private void Awake()
	{
		if (Instance == null)
		{
			Instance = this;
			DontDestroyOnLoad(gameObject);
		}
		else
		{
			Destroy(gameObject);
		}
	}

	private void Update()
	{
		if (!m_preparingAd)
		{
			return;
		}
		m_availabilityTimer -= Time.deltaTime;
		// Written as "not greater than zero" so the check fires on the first frame the timer
		// reaches or passes zero.
		if (!(m_availabilityTimer > 0f))
		{
			if (IsAdAvailable(m_currentAdProvider))
			{
				if (this.OnAdAvailable != null)
				{
					this.OnAdAvailable();
				}
				m_preparingAd = false;
			}
			else
			{
				// Rotation wraps, so with two providers preparation keeps alternating until an ad
				// is found or CancelPrepareAd is called.
				SwitchCurrentAdProvider();
				m_availabilityTimer = m_availabilityTimeOut;
			}
		}
	}

	public void SwitchCurrentAdProvider()
	{
		CleanCurrentProvider();
		// The new provider has no handlers yet, so ShowVideoAd refuses until InitEvents is called
		// again.
		m_eventsInit = false;
		Array values = Enum.GetValues(typeof(AdProvider));
		// Relies on enum values running 0 to N-1 in order: from Chartboost (1) the next index is
		// 2, which equals Length and wraps to Vungle.
		int nextIndex = (int)m_currentAdProvider + 1;
		if (nextIndex >= values.Length)
		{
			m_currentAdProvider = (AdProvider)values.GetValue(0);
		}
		else
		{
			m_currentAdProvider = (AdProvider)values.GetValue(nextIndex);
		}
	}

	private void Initialize(AdProvider adProvider)
	{
		switch (adProvider)
		{
		case AdProvider.Vungle:
			Vungle.init("VUNGLE_ANDROID_APP_ID", "VUNGLE_IOS_APP_ID");
			break;
		case AdProvider.Chartboost:
			// Chartboost caching waits until the SDK reports initialization; on success an
			// interstitial and a rewarded video are cached for LevelComplete, and a failed
			// interstitial load retries its cache.
			Chartboost.didInitialize += delegate(bool didInit)
			{
				if (!didInit)
				{
					Logger.LogError("[CB] Chartboost failed init !", LogLevel.Normal, "NONE");
				}
				else
				{
					Chartboost.didCacheInterstitial += delegate(CBLocation location)
					{
						Debug.Log("CB cached interstitial success for " + location);
					};
					Chartboost.didFailToLoadInterstitial += delegate(CBLocation location, CBImpressionError error)
					{
						Chartboost.cacheInterstitial(CBLocation.LevelComplete);
					};
					Chartboost.didCacheRewardedVideo += delegate(CBLocation location)
					{
						Debug.Log("CB cached video success for " + location);
					};
					Chartboost.didFailToLoadRewardedVideo += delegate
					{
					};
					Chartboost.cacheInterstitial(CBLocation.LevelComplete);
					Chartboost.cacheRewardedVideo(CBLocation.LevelComplete);
				}
			};
			break;
		}
	}

	private void ShowVideoAd(AdProvider adProvider)
	{
		// Stops any pending preparation so Update cannot fire OnAdAvailable while the ad is
		// showing.
		m_preparingAd = false;
		switch (adProvider)
		{
		case AdProvider.Vungle:
			Vungle.playAd(false, "bonus", 6);
			break;
		case AdProvider.Chartboost:
			Chartboost.showRewardedVideo(CBLocation.LevelComplete);
			break;
		}
	}

	private void OnVungleVideoViewed(double arg1, double arg2)
	{
		// The ratio gives the fraction watched, e.g. 29.9 / 30 = 0.9967, which passes the 0.99
		// test; the check runs as a coroutine on NetworkWrapper's instance.
		NetworkWrapper.Instance.StartCoroutine(CheckEndVungle(arg1 / arg2));
	}

	private IEnumerator CheckEndVungle(double percentViewed)
	{
		// Waits two frames, then reports a view only above 99 percent; the end callback fires
		// either way.
		yield return new WaitForEndOfFrame();
		yield return new WaitForEndOfFrame();
		if (percentViewed > 0.99 && m_onVideoViewEvent != null)
		{
			m_onVideoViewEvent("VUNGLE");
		}
		if (m_onAdEndEvent != null)
		{
			m_onAdEndEvent();
		}
	}

	/// <summary>
	/// Only a Finished result reports a view, and every result ends the ad.
	/// </summary>
	private void UnityAdsVideoResult(ShowResult result)
	{
		switch (result)
		{
		case ShowResult.Finished:
			if (m_onVideoViewEvent != null)
			{
				m_onVideoViewEvent("UNITY_ADS");
			}
			break;
		case ShowResult.Skipped:
			Logger.LogWarning("Video was skipped.", LogLevel.Normal, "NONE");
			break;
		case ShowResult.Failed:
			Logger.LogError("Video failed to show.", LogLevel.Normal, "NONE");
			break;
		}
		if (m_onAdEndEvent != null)
		{
			m_onAdEndEvent();
		}
	}

	/// <summary>
	/// Any provider without a case reports no ad.
	/// </summary>
	private bool IsAdAvailable(AdProvider adProvider)
	{
		switch (adProvider)
		{
		case AdProvider.Vungle:
			return Vungle.isAdvertAvailable();
		case AdProvider.Chartboost:
			return Chartboost.hasRewardedVideo(CBLocation.LevelComplete);
		default:
			return false;
		}
	}

	private void OnAdLog(string log)
	{
	}
}
