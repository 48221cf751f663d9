using UnityEngine;

namespace Ixberex
{
    /// <summary>
    /// Opens store pages: this game's rating page and other games' download pages.
    /// </summary>
    public class SocialMgr : TSingleton<SocialMgr>
    {
        private const string MARKET_PAGE_URL = "market://details?id=";

        public void OpenMarketRatePage()
        {
            OpenMarketDownloadPage(SDKConfig.S.marketPackageName);
        }

        public void OpenMarketDownloadPage(string packageName)
        {
            Application.OpenURL(MARKET_PAGE_URL + packageName);
        }
    }
}
