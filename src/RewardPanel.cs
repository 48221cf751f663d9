/*
 * Pays a coin reward passed in on open, at most once per open: at the base rate through claim,
 * close or back key, or multiplied after a rewarded ad succeeds. Paying plays a click and starts
 * the hide animation, and the panel closes itself when hiding completes.
 */
using UnityEngine;
using Ixberex;
using UnityEngine.UI;

namespace SydaTia.Game
{
    public class RewardPanel : AbstractAnimPanel
    {
        [SerializeField]
        Button m_BtnClose;
        [SerializeField]
        Button m_BtnClaim;
        [SerializeField]
        Button m_BtnDouble;
        [SerializeField]
        Text m_TxtDouble;
        [SerializeField]
        Text m_TxtReward;
        int m_RewardRate = 2;

        /// <summary>
        /// Set by the first payout, so later presses or ad callbacks in the same open pay nothing.
        /// </summary>
        bool m_Rewarded;
        BigInteger m_RewardNum;
        /// <summary>
        /// Starts at 1 and is tested before incrementing, so the 3rd, 6th and 9th claim presses
        /// show an interstitial unless no-ads mode is on.
        /// </summary>
        int m_InterShowCount = 0;
        protected override void OnUIInit()
        {
            base.OnUIInit();
            m_InterShowCount = 1;
            // Close uses the claim path, so closing still pays the base reward.
            m_BtnClose.onClick.AddListener(OnClickClaim);
            m_BtnClaim.onClick.AddListener(OnClickClaim);
            m_BtnDouble.onClick.AddListener(OnClickDouble);
        }

        protected override void OnPanelOpen(params object[] args)
        {
            base.OnPanelOpen(args);
            m_Rewarded = false;
            m_RewardNum = new BigInteger(0);
            OpenDependPanel<EngineUI>(EngineUI.MaskPanel);
            if (args != null && args.Length > 0)
            {
                // With no args the reward stays zero.
                m_RewardNum = new BigInteger(args[0].ToString());
            }
            // Example: 1500 coins offers x3 (4500) and 5000 offers x2 (10000); exactly 2000 still
            // gets x3.
            if (m_RewardNum <= 2000)
            {
                m_RewardRate = 3;
            }
            else
            {
                m_RewardRate = 2;
            }
            m_TxtDouble.text = $"Claim x {m_RewardRate}";

            // Shown only while an ad is ready, on every open.
            m_BtnDouble.gameObject.SetActive(AdsMgr.S.GetAdInterface("Reward0").isAdReady);

            m_TxtReward.text = $"+{StringHelper.FormatBigMoney(m_RewardNum)} Coins";
        }
        protected override void OnPanelHideComplete()
        {
            base.OnPanelHideComplete();
            CloseSelfPanel();
        }
        public override BackKeyCodeResult OnBackKeyDown()
        {
            OnClickClaim();
            return BackKeyCodeResult.PROCESS_AND_BLOCK;
        }
        void OnClickClose()
        {
            AudioMgr.S.PlaySound(SoundButton.defaultClickSound);
            HideSelfWithAnim();
        }
        void OnClickClaim()
        {
            GetReward();
            if (m_InterShowCount % 3 == 0 && !AdsMgr.S.isNoAdsMode)
            {
                AdDisplayer.Builder().SetForceShow(true).SetPlacementID(AdDefine.AD_PLACEMENT_MAIN_INTER).Show("RewardPanel_Claim");
            }
            m_InterShowCount++;
        }
        void OnClickDouble()
        {
            // Payout waits for OnAdFinishedEvent with both show and reward successful; otherwise
            // the panel stays open for a plain claim.
            AdDisplayer.Builder().
                SetOnAdShowResultCallback(OnAdFinishedEvent).
                SetForceShow(true).
                SetPlacementID("BonusReward").
                Show("RewardPanel_Double");
        }

        private void OnAdFinishedEvent(bool isShowSuccess, bool isRewardSuccess, string rewardID)
        {
            if (isShowSuccess && isRewardSuccess)
            {
                GetReward(m_RewardRate);
            }
        }

        void GetReward(int rate = 1)
        {
            if (m_Rewarded)
            {
                return;
            }
            m_Rewarded = true;
            // Claim pays rate 1; the ad path pays m_RewardRate times m_RewardNum.
            PlayerInfoMgr.AddCoins(rate * m_RewardNum);
            OnClickClose();
        }
    }
}
