/*
 * Drives Chartboost rewarded videos for the placement named by the config's unit ID. The first
 * preload subscribes this instance to the SDK's static rewarded-video events, and every preload
 * asks the SDK to cache the video. Cache, failure, click, close and completion events for that
 * location are forwarded to the base handler, and completion becomes the reward callback.
 */
using System;
using ChartboostSDK;

namespace Ixberex
{
    public class ChartBoostRewardVideoHandler : AdFullScreenHandler
    {
        /// <summary>
        /// Set on the first preload so each event handler is attached only once per instance.
        /// </summary>
        private bool m_HasSetDelegate = false;
        private bool m_Init = false;

        public ChartBoostRewardVideoHandler()
        {
        }

        public override bool isAdReady
        {
            // The && skips the cache query until the SDK reports that it has initialized.
            get { return Chartboost.isInitialized() && Chartboost.hasRewardedVideo(CBLocation.locationFromName(m_Config.unitID)); }
        }

        protected override bool DoShowAd()
        {
            Log.i("chart boost DoShowAd true");
            Chartboost.showRewardedVideo(CBLocation.locationFromName(m_Config.unitID));
            // True means the show request was issued, not that a video played; the reward comes
            // later through didCompleteRewardedVideo.
            return true;
        }

        protected override bool DoPreLoadAd()
        {
            if (!m_HasSetDelegate)
            {
                m_HasSetDelegate = true;

                Chartboost.didFailToLoadRewardedVideo += didFailToLoadRewardedVideo;
                Chartboost.didDismissRewardedVideo += didDismissRewardedVideo;
                Chartboost.didCloseRewardedVideo += didCloseRewardedVideo;
                Chartboost.didClickRewardedVideo += didClickRewardedVideo;
                Chartboost.didCacheRewardedVideo += didCacheRewardedVideo;
                Chartboost.didCompleteRewardedVideo += didCompleteRewardedVideo;
            }

            Chartboost.cacheRewardedVideo(CBLocation.locationFromName(m_Config.unitID));

            return true;
        }

        void didFailToLoadRewardedVideo(CBLocation location, CBImpressionError error)
        {
            // The SDK events are static, so filtering by location keeps this handler from reacting
            // to other placements.
            if (!location.ToString().Equals(m_Config.unitID)) return;
            // Both values are formatted through ToString, so the message names both the error and
            // the location.
            HandleOnAdFailedToLoad(string.Format("didFailToLoadRewardedVideo: {0} at location {1}", error, location));
        }


        void didDismissRewardedVideo(CBLocation obj)
        {
        }

        void didCloseRewardedVideo(CBLocation location)
        {
            if (!location.ToString().Equals(m_Config.unitID)) return;
            HandleOnAdClosed();
        }

        void didClickRewardedVideo(CBLocation location)
        {
            if (!location.ToString().Equals(m_Config.unitID)) return;
            HandleOnAdClick();
            // As with a close, the base handler sees the flow end right after the click is
            // reported.
            HandleOnAdClosed();
        }

        void didCacheRewardedVideo(CBLocation location)
        {
            if (!location.ToString().Equals(m_Config.unitID)) return;
            HandleOnAdLoaded();
        }

        void didCompleteRewardedVideo(CBLocation location, int arg2)
        {
            if (!location.ToString().Equals(m_Config.unitID)) return;
            // Completion for this handler's location is the only path that raises the reward
            // callback.
            HandleOnAdRewarded();
        }
    }
}
