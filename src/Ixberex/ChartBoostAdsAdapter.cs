/*
 * Hooks the Chartboost SDK into the shared ads framework. Init keeps a single Chartboost component
 * alive in the scene, and the factory methods return new interstitial and rewarded-video handlers.
 */
using System;
using ChartboostSDK;
using UnityEngine;

namespace Ixberex
{
    public class ChartBoostAdsAdapter : AbstractAdsAdapter
    {
        protected ChartBoostAdsConfig m_Config;

        public ChartBoostAdsAdapter()
        {
        }

        public override string adPlatform
        {
            get { return "chartboost"; }
        }

        protected override bool DoAdapterInit(SDKConfig config, SDKAdapterConfig adapterConfig)
        {
            // The as cast yields null instead of throwing when adapterConfig is some other config
            // type.
            m_Config = adapterConfig as ChartBoostAdsConfig;
            // If a Chartboost component already exists in a loaded scene, it is reused, so calling
            // init again does not add a second one.
            if (Chartboost.FindObjectOfType<Chartboost>() == null)
            {
                GameObject go = new GameObject("ChartBoostObject");
                // The component survives scene changes.
                UnityEngine.Object.DontDestroyOnLoad(go);
                go.AddComponent<Chartboost>();
            }

            return true;
        }


        public override AdHandler CreateInterstitialHandler()
        {
            return new ChartBoostInterstitialHandler();
        }

        public override AdHandler CreateRewardVideoHandler()
        {
            return new ChartBoostRewardVideoHandler();
        }
    }
    [Serializable]
    public class ChartBoostAdsConfig : SDKAdapterConfig
    {
        public ChartBoostAdsConfig()
        {
        }

        public override string adapterClassName
        {
            // Full type name of the adapter, e.g. "Ixberex.ChartBoostAdsAdapter".
            get { return typeof(ChartBoostAdsAdapter).ToString(); }
        }
    }
}
