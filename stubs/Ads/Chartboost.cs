// Stand-in for the Chartboost SDK (an ad service): no rewarded video until the host's or a test's own
// MakeRewardedVideoAvailable call; showRewardedVideo then plays one to its end and raises its events in
// order. The SDK starts when the host's own Started call says so; a rewarded-video cache then answers whether
// one is available. Interstitials are never cached.
using System;

namespace ChartboostSDK
{
    public static class Chartboost
    {
        private const int Reward = 1;
        private static int s_rewardedVideos;

        public static event Action<bool> didInitialize;
        public static event Action<CBLocation> didCacheInterstitial;
        public static event Action<CBLocation, CBImpressionError> didFailToLoadInterstitial;
        public static event Action<CBLocation> didCacheRewardedVideo;
        public static event Action<CBLocation, CBImpressionError> didFailToLoadRewardedVideo;
        public static event Action<CBLocation, int> didCompleteRewardedVideo;
        public static event Action<CBLocation> didCloseRewardedVideo;
        public static event Action<CBLocation> didDismissRewardedVideo;
        public static event Action<CBLocation> didDisplayRewardedVideo;

        /// <summary>
        /// Host API: one more rewarded video can be shown.
        /// </summary>
        public static void MakeRewardedVideoAvailable()
        {
            s_rewardedVideos++;
        }

        /// <summary>
        /// Host API: the SDK has started, or failed to, and says so as the real one does by itself.
        /// </summary>
        public static void Started(bool succeeded)
        {
            if (didInitialize != null)
            {
                didInitialize(succeeded);
            }
        }

        /// <summary>
        /// Host API: no video and no listener, as when the program starts.
        /// </summary>
        public static void Reset()
        {
            s_rewardedVideos = 0;
            didInitialize = null;
            didCacheInterstitial = null;
            didFailToLoadInterstitial = null;
            didCacheRewardedVideo = null;
            didFailToLoadRewardedVideo = null;
            didCompleteRewardedVideo = null;
            didCloseRewardedVideo = null;
            didDismissRewardedVideo = null;
            didDisplayRewardedVideo = null;
        }

        public static void cacheInterstitial(CBLocation location)
        {
        }

        public static void cacheRewardedVideo(CBLocation location)
        {
            if (s_rewardedVideos > 0)
            {
                Raise(didCacheRewardedVideo, location);
            }
            else if (didFailToLoadRewardedVideo != null)
            {
                didFailToLoadRewardedVideo(location, CBImpressionError.NoAdFound);
            }
        }

        public static bool hasRewardedVideo(CBLocation location)
        {
            return s_rewardedVideos > 0;
        }

        public static void showRewardedVideo(CBLocation location)
        {
            if (s_rewardedVideos == 0)
            {
                return;
            }
            s_rewardedVideos--;
            Raise(didDisplayRewardedVideo, location);
            if (didCompleteRewardedVideo != null)
            {
                didCompleteRewardedVideo(location, Reward);
            }
            Raise(didDismissRewardedVideo, location);
            Raise(didCloseRewardedVideo, location);
        }

        private static void Raise(Action<CBLocation> handler, CBLocation location)
        {
            if (handler != null)
            {
                handler(location);
            }
        }
    }
}
