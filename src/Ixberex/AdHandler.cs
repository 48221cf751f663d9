using System;

namespace Ixberex
{
    /// <summary>
    /// One ad unit on its platform. A show reports once through the callback given to ShowAd:
    /// (isShowSuccess, isRewardSuccess, unit name).
    /// </summary>
    public abstract class AdHandler
    {
        protected AdUnitConfig m_Config;
        protected bool m_IsShowing;
        protected bool m_IsRewarded;
        private Action<bool, bool, string> m_OnShowResult;

        public void InitHandler(AdUnitConfig config)
        {
            m_Config = config;
        }

        public abstract bool isAdReady
        {
            get;
        }

        public bool PreLoadAd()
        {
            Log.i("PreLoadAd: " + m_Config.name);
            return DoPreLoadAd();
        }

        public bool ShowAd(Action<bool, bool, string> onShowResult)
        {
            m_OnShowResult = onShowResult;
            m_IsShowing = true;
            m_IsRewarded = false;
            if (!DoShowAd())
            {
                ReportShowResult(false);
                return false;
            }
            return true;
        }

        // Reports the running show once; later calls for the same show are ignored.
        protected void ReportShowResult(bool isShowSuccess)
        {
            if (!m_IsShowing)
            {
                return;
            }
            m_IsShowing = false;
            Action<bool, bool, string> callback = m_OnShowResult;
            m_OnShowResult = null;
            if (callback != null)
            {
                callback(isShowSuccess, isShowSuccess && m_IsRewarded, m_Config.name);
            }
        }

        protected abstract bool DoShowAd();

        protected abstract bool DoPreLoadAd();
    }
}
