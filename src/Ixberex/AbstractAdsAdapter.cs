namespace Ixberex
{
    /// <summary>
    /// One ad platform: initialised once with its settings, then makes the handlers of the ad
    /// units that belong to it.
    /// </summary>
    public abstract class AbstractAdsAdapter
    {
        public abstract string adPlatform
        {
            get;
        }

        public bool InitAdapter(SDKConfig config, SDKAdapterConfig adapterConfig)
        {
            bool isInit = DoAdapterInit(config, adapterConfig);
            Log.i("Ads adapter " + adPlatform + " init: " + isInit);
            return isInit;
        }

        protected abstract bool DoAdapterInit(SDKConfig config, SDKAdapterConfig adapterConfig);

        public abstract AdHandler CreateInterstitialHandler();

        public abstract AdHandler CreateRewardVideoHandler();
    }
}
