using System;

namespace Ixberex
{
    /// <summary>
    /// Shows one ad unit and calls back (isShowSuccess, isRewardSuccess, rewardID). The unit is
    /// the reward id when set, else the unit that the SDK settings give the placement.
    /// </summary>
    public class AdDisplayer
    {
        private Action<bool, bool, string> m_OnAdShowResult;
        private bool m_ForceShow;
        private string m_PlacementID;
        private string m_RewardID;

        public static AdDisplayer Builder()
        {
            return new AdDisplayer();
        }

        public AdDisplayer SetOnAdShowResultCallback(Action<bool, bool, string> callback)
        {
            m_OnAdShowResult = callback;
            return this;
        }

        // A forced show asks the platform even when the unit has not reported a loaded ad.
        public AdDisplayer SetForceShow(bool forceShow)
        {
            m_ForceShow = forceShow;
            return this;
        }

        public AdDisplayer SetPlacementID(string placementID)
        {
            m_PlacementID = placementID;
            return this;
        }

        public AdDisplayer SetRewardID(string rewardID)
        {
            m_RewardID = rewardID;
            return this;
        }

        public void Show(string tag)
        {
            string unitName = m_RewardID ?? AdsMgr.S.GetUnitNameByPlacement(m_PlacementID);
            AdHandler handler = unitName == null ? null : AdsMgr.S.GetAdInterface(unitName);
            Log.i(string.Format("ShowAd {0}: unit {1}, placement {2}", tag, unitName, m_PlacementID));

            if (handler == null || (!m_ForceShow && !handler.isAdReady))
            {
                if (m_OnAdShowResult != null)
                {
                    m_OnAdShowResult(false, false, unitName);
                }
                return;
            }

            handler.ShowAd(m_OnAdShowResult);
        }
    }
}
