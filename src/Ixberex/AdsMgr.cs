using System;
using System.Collections.Generic;
using UnityEngine;

namespace Ixberex
{
    /// <summary>
    /// Builds the ad platforms that the SDK settings name, makes a handler for each ad unit and
    /// preloads it. Handlers are found by unit name ("Reward0", "Inter0") or by placement.
    /// </summary>
    public class AdsMgr : TSingleton<AdsMgr>
    {
        private const string KEY_NO_ADS_MODE = "ads_no_ads_mode";

        private Dictionary<string, AbstractAdsAdapter> m_AdapterMap = new Dictionary<string, AbstractAdsAdapter>();
        private Dictionary<string, AdHandler> m_HandlerMap = new Dictionary<string, AdHandler>();
        private Dictionary<string, string> m_PlacementMap = new Dictionary<string, string>();

        /// <summary>
        /// No-ads mode (kept in PlayerPrefs): the game then shows no interstitials.
        /// </summary>
        public bool isNoAdsMode
        {
            get { return PlayerPrefs.GetInt(KEY_NO_ADS_MODE, 0) == 1; }
        }

        public void InitAllAdData()
        {
            SDKConfig config = SDKConfig.S;

            for (int i = 0; i < config.adapterConfigs.Count; ++i)
            {
                // The settings name the adapter config; the config names its adapter class.
                SDKAdapterConfig adapterConfig = (SDKAdapterConfig)Activator.CreateInstance(Type.GetType(config.adapterConfigs[i], true));
                AbstractAdsAdapter adapter = (AbstractAdsAdapter)Activator.CreateInstance(Type.GetType(adapterConfig.adapterClassName, true));
                if (adapter.InitAdapter(config, adapterConfig))
                {
                    m_AdapterMap[adapter.adPlatform] = adapter;
                }
            }

            for (int i = 0; i < config.adUnits.Count; ++i)
            {
                AdUnitConfig unit = config.adUnits[i];
                AbstractAdsAdapter adapter;
                if (!m_AdapterMap.TryGetValue(unit.platform, out adapter))
                {
                    Log.w("No ads adapter for unit " + unit.name + ": " + unit.platform);
                    continue;
                }

                AdHandler handler = unit.adType == AdDefine.AD_TYPE_REWARD_VIDEO ? adapter.CreateRewardVideoHandler() : adapter.CreateInterstitialHandler();
                handler.InitHandler(unit);
                m_HandlerMap[unit.name] = handler;
                if (unit.placements != null)
                {
                    for (int p = 0; p < unit.placements.Count; ++p)
                    {
                        m_PlacementMap[unit.placements[p]] = unit.name;
                    }
                }
                handler.PreLoadAd();
            }
        }

        public AdHandler GetAdInterface(string unitName)
        {
            AdHandler handler;
            m_HandlerMap.TryGetValue(unitName, out handler);
            return handler;
        }

        public string GetUnitNameByPlacement(string placementID)
        {
            string unitName;
            m_PlacementMap.TryGetValue(placementID, out unitName);
            return unitName;
        }
    }
}
