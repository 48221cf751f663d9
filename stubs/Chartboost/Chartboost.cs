// Stand-in for the Chartboost ads SDK (ChartboostSDK): caching succeeds at once, showing a cached
// ad completes it and closes it; no network and no real ads.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace ChartboostSDK
{
    public enum CBImpressionError
    {
        Internal,
        NoAdFound
    }

    /// <summary>
    /// Has no members in this stub, unlike the SDK's enum of click error kinds; no click or
    /// click-failure event is ever raised here.
    /// </summary>
    public enum CBClickError
    {
    }

    public class CBLocation
    {
        private static readonly Dictionary<string, CBLocation> s_Locations = new Dictionary<string, CBLocation>();

        private readonly string m_Name;

        private CBLocation(string name)
        {
            m_Name = name;
        }

        public static CBLocation locationFromName(string name)
        {
            CBLocation location;
            if (!s_Locations.TryGetValue(name, out location))
            {
                location = new CBLocation(name);
                s_Locations[name] = location;
            }
            return location;
        }

        public override string ToString()
        {
            return m_Name;
        }
    }

    public class Chartboost : MonoBehaviour
    {
        private static Chartboost s_Instance;
        private static readonly HashSet<CBLocation> s_CachedInterstitials = new HashSet<CBLocation>();
        private static readonly HashSet<CBLocation> s_CachedRewardedVideos = new HashSet<CBLocation>();

        public static event Action<CBLocation> didCacheInterstitial;
        public static event Action<CBLocation, CBImpressionError> didFailToLoadInterstitial;
        public static event Action<CBLocation> didDismissInterstitial;
        public static event Action<CBLocation> didCloseInterstitial;
        public static event Action<CBLocation> didClickInterstitial;
        public static event Action<CBLocation, CBClickError> didFailToRecordClick;

        public static event Action<CBLocation> didCacheRewardedVideo;
        public static event Action<CBLocation, CBImpressionError> didFailToLoadRewardedVideo;
        public static event Action<CBLocation> didDismissRewardedVideo;
        public static event Action<CBLocation> didCloseRewardedVideo;
        public static event Action<CBLocation> didClickRewardedVideo;
        public static event Action<CBLocation, int> didCompleteRewardedVideo;

        private void Awake()
        {
            s_Instance = this;
        }

        public static bool isInitialized()
        {
            return s_Instance;
        }

        public static bool hasInterstitial(CBLocation location)
        {
            return s_CachedInterstitials.Contains(location);
        }

        public static bool hasRewardedVideo(CBLocation location)
        {
            return s_CachedRewardedVideos.Contains(location);
        }

        public static void cacheInterstitial(CBLocation location)
        {
            if (!isInitialized())
            {
                Raise(didFailToLoadInterstitial, location, CBImpressionError.Internal);
                return;
            }
            s_CachedInterstitials.Add(location);
            Raise(didCacheInterstitial, location);
        }

        public static void cacheRewardedVideo(CBLocation location)
        {
            if (!isInitialized())
            {
                Raise(didFailToLoadRewardedVideo, location, CBImpressionError.Internal);
                return;
            }
            s_CachedRewardedVideos.Add(location);
            Raise(didCacheRewardedVideo, location);
        }

        // Showing uses up the cached ad; as with the SDK's default auto-cache, the next one is
        // cached again after the close.
        public static void showInterstitial(CBLocation location)
        {
            if (!s_CachedInterstitials.Remove(location))
            {
                Raise(didFailToLoadInterstitial, location, CBImpressionError.NoAdFound);
                return;
            }
            Raise(didDismissInterstitial, location);
            Raise(didCloseInterstitial, location);
            cacheInterstitial(location);
        }

        public static void showRewardedVideo(CBLocation location)
        {
            if (!s_CachedRewardedVideos.Remove(location))
            {
                Raise(didFailToLoadRewardedVideo, location, CBImpressionError.NoAdFound);
                return;
            }
            if (didCompleteRewardedVideo != null)
            {
                // The reward passed is always 0 in this stub, while the SDK reports the reward
                // amount set up for the location.
                didCompleteRewardedVideo(location, 0);
            }
            Raise(didDismissRewardedVideo, location);
            Raise(didCloseRewardedVideo, location);
            cacheRewardedVideo(location);
        }

        private static void Raise(Action<CBLocation> handler, CBLocation location)
        {
            if (handler != null)
            {
                handler(location);
            }
        }

        private static void Raise(Action<CBLocation, CBImpressionError> handler, CBLocation location, CBImpressionError error)
        {
            if (handler != null)
            {
                handler(location, error);
            }
        }
    }
}
