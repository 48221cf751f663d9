namespace Ixberex
{
    /// <summary>
    /// A full-screen ad (interstitial or rewarded video). The platform's events come in through
    /// the HandleOnAd* calls; closing ends the show and loads the next ad, a failed load ends a
    /// running show unsuccessful.
    /// </summary>
    public abstract class AdFullScreenHandler : AdHandler
    {
        protected void HandleOnAdLoaded()
        {
            Log.i("Ad loaded: " + m_Config.name);
        }

        protected void HandleOnAdFailedToLoad(string msg)
        {
            Log.w("Ad failed to load: " + m_Config.name + " " + msg);
            // A show asked for an ad that could not be had: it ends unsuccessful.
            ReportShowResult(false);
        }

        protected void HandleOnAdClick()
        {
            Log.i("Ad clicked: " + m_Config.name);
        }

        protected void HandleOnAdRewarded()
        {
            if (m_IsShowing)
            {
                m_IsRewarded = true;
            }
        }

        protected void HandleOnAdClosed()
        {
            if (!m_IsShowing)
            {
                return;
            }
            PreLoadAd();
            ReportShowResult(true);
        }
    }
}
