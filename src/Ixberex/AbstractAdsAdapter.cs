namespace Ixberex
{
    /// <summary>
    /// One ad platform: initialised once with its settings, then makes the handlers of the ad
    /// units that belong to it.
    /// </summary>
    public abstract class AbstractAdsAdapter
    {
        private bool m_IsInit;

        public abstract string adPlatform
        {
            get;
        }

        public bool isInit
        {
            get { return m_IsInit; }
        }

        public bool InitAdapter(SDKConfig config, SDKAdapterConfig adapterConfig)
        {
            m_IsInit = DoAdapterInit(config, adapterConfig);
            Log.i("Ads adapter " + adPlatform + " init: " + m_IsInit);
            return m_IsInit;
        }

        protected abstract bool DoAdapterInit(SDKConfig config, SDKAdapterConfig adapterConfig);

        public abstract AdHandler CreateInterstitialHandler();

        public abstract AdHandler CreateRewardVideoHandler();
    }
}
