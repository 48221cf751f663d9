/*
 * Shows Chartboost interstitials for the placement named by the config's unit ID. The first
 * preload subscribes this instance to the SDK's static interstitial events, and every preload asks
 * the SDK to cache the ad. Those events then drive the base handler's loaded, failed, click and
 * closed callbacks. Readiness is polled from the SDK, and showing asks it to display the cached
 * ad.
 */
using System;
using ChartboostSDK;

namespace Ixberex
{
    public class ChartBoostInterstitialHandler : AdFullScreenHandler
    {
        /// <summary>
        /// Set on the first preload so that later preloads do not attach the same event handlers
        /// again, which would fire each callback more than once.
        /// </summary>
        private bool m_HasSetDelegate = false;
        private bool m_Init = false;


        public ChartBoostInterstitialHandler()
        {
        }

        public override bool isAdReady
        {
            // The && skips the cache query until the SDK reports that it has initialized.
            get { return Chartboost.isInitialized() && Chartboost.hasInterstitial(CBLocation.locationFromName(m_Config.unitID)); }
        }


        protected override bool DoShowAd()
        {
            Chartboost.showInterstitial(CBLocation.locationFromName(m_Config.unitID));
            // True only means the show request was sent; the outcome arrives later through the
            // click and close events.
            return true;
        }


        protected override bool DoPreLoadAd()
        {
            if (!m_HasSetDelegate)
            {
                m_HasSetDelegate = true;

                Chartboost.didFailToLoadInterstitial += didFailToLoadInterstitial;
                Chartboost.didDismissInterstitial += didDismissInterstitial;
                Chartboost.didCloseInterstitial += didCloseInterstitial;
                Chartboost.didClickInterstitial += didClickInterstitial;
                Chartboost.didCacheInterstitial += didCacheInterstitial;
                Chartboost.didFailToRecordClick += didFailToRecordClick;
            }

            // Caching runs on every preload, including the first one.
            Chartboost.cacheInterstitial(CBLocation.locationFromName(m_Config.unitID));

            return true;
        }

        void didFailToRecordClick(CBLocation arg1, CBClickError arg2)
        {
        }

        void didCacheInterstitial(CBLocation location)
        {
            // The SDK events are static and shared by every handler, so each handler ignores
            // locations other than its own unit ID.
            if (!location.ToString().Equals(m_Config.unitID)) return;
            HandleOnAdLoaded();
        }

        void didClickInterstitial(CBLocation location)
        {
            if (!location.ToString().Equals(m_Config.unitID)) return;
            // A click is reported to the base handler as a click followed by a close.
            HandleOnAdClick();
            HandleOnAdClosed();
        }


        void didCloseInterstitial(CBLocation location)
        {
            if (!location.ToString().Equals(m_Config.unitID)) return;
            HandleOnAdClosed();
        }

        void didDismissInterstitial(CBLocation location)
        {
        }

        void didFailToLoadInterstitial(CBLocation location, CBImpressionError arg2)
        {
            if (!location.ToString().Equals(m_Config.unitID)) return;
            // The SDK error is passed on as its ToString text.
            HandleOnAdFailedToLoad(arg2.ToString());
        }


        void didInitialize(bool result)
        {
            m_Init = result;
        }
    }
}
