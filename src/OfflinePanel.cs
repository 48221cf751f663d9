/*
 * Offers the player the coins earned while away, either the plain amount or double the amount
 * after a rewarded ad. OnPanelOpen takes the elapsed seconds from its first argument. It computes
 * the reward from GameCtrl's base coin and an offline rate, counting at most three minutes, and
 * shows both amounts. Get pays m_RewardNum at once and closes. Double shows an ad and pays twice
 * the amount, then closes, only when the callback reports that both the show and the reward
 * succeeded.
 */
using UnityEngine;
using UnityEngine.UI;
using Ixberex;
namespace SydaTia.Game
{
    public class OfflinePanel : AbstractAnimPanel
    {
        [SerializeField]
        private Text m_RewardText;
        [SerializeField]
        private Text m_DoubleRewardText;
        [SerializeField]
        private Button m_GetReward;
        [SerializeField]
        private Button m_DoubleReward;
        private BigInteger m_RewardNum;
        protected override void OnUIInit()
        {
            base.OnUIInit();
            m_GetReward.onClick.AddListener(OnClickGet);
            m_DoubleReward.onClick.AddListener(OnClickDouble);
        }

        protected override void OnPanelOpen(params object[] args)
        {
            base.OnPanelOpen(args);
            int bonus_seconds = 0;
            if (args!=null && args.Length>0)
            {
                // args[0] must be a boxed int; without arguments the reward is computed from zero
                // seconds.
                bonus_seconds = (int)args[0];
            }
            float minutes = bonus_seconds / 60f;
            // Time is capped at three minutes. For example, 100 seconds gives base*100*rate, while
            // 600 seconds (10 minutes) gives base*rate*180, the same as exactly 180 seconds.
            if (minutes < 3)
            {
                m_RewardNum = TMonoSingleton<GameCtrl>.S.GetBaseCoin() * bonus_seconds * Define.OFFINE_CONIN_RATE;
            }
            else
            {
                m_RewardNum = TMonoSingleton<GameCtrl>.S.GetBaseCoin() * Define.OFFINE_CONIN_RATE * 3 * 60;
            }
            m_RewardText.text = "+"+ StringHelper.FormatBigBonus(m_RewardNum);
            m_DoubleRewardText.text = "+" + StringHelper.FormatBigBonus(m_RewardNum*2);
        }

        private void OnClickClose()
        {
            
            CloseSelfPanel();

        }
        private void GetReward(BigInteger num)
        {
            PlayerInfoMgr.AddCoins(num);
        }
        private void OnClickGet()
        {
            TMonoSingleton<DataAnalysisMgr>.S.CustomEvent("GetOfflineReward", null);
            GetReward(m_RewardNum);
            OnClickClose();
        }
        private void OnClickDouble()
        {
            TMonoSingleton<DataAnalysisMgr>.S.CustomEvent("GetDoubleOfflineReward", null);
            // The panel stays open while the ad runs, and the result arrives through
            // OnAdFinishedEvent.
            AdDisplayer.Builder()
            .SetOnAdShowResultCallback(OnAdFinishedEvent)
            .SetForceShow(true)
            .SetPlacementID("OfflineReward")
            .Show("OfflinePanel");
        }
        /// <summary>
        /// 广告播放回调
        /// </summary>
        private void OnAdFinishedEvent(bool isShowSuccess, bool isRewardSuccess, string rewardID)
        {
            // On any failure nothing is paid and the panel stays open, so the single reward can
            // still be taken.
            if (isShowSuccess && isRewardSuccess)
            {
                DataClassHandler<GameData>.data.AddTotalWatchADCount();
                GetReward(m_RewardNum*2);
                OnClickClose();
            }
        }
    }

}
