/*
 * Offers a full refill of the shooter count for a rewarded ad, or dismissal. Both dismissal and a
 * successful ad ask the open gaming panel to check its last shooter-panel show time before this
 * panel closes. Success also increments the ad and tap-shooter counters, logs the refill count and
 * fills the count.
 */
using UnityEngine;
using Ixberex;
using UnityEngine.UI;

namespace SydaTia.Game
{
    public class ShooterPanel : AbstractPanel
    {
        [SerializeField]
        private Button m_Refuse;
        [SerializeField]
        private Button m_VedioFree;

        protected override void OnUIInit()
        {
            base.OnUIInit();

            if (m_Refuse != null)
            {
                m_Refuse.onClick.AddListener(Back);
            }

            if (m_VedioFree != null)
            {
                m_VedioFree.onClick.AddListener(OnAddShooterCount);
            }
        }

        private void Back()
        {
            // The as cast yields null when no NewGamingPanel is found, and then only the close
            // happens.
            NewGamingPanel gamingPanel = TMonoSingleton<UIMgr>.S.FindPanel<UIID>(UIID.GamingPanel) as NewGamingPanel;
            if (gamingPanel != null)
            {
                gamingPanel.CheckLastShowShooterPanleTime();
            }
            this.CloseSelfPanel();
        }

        private void OnAddShooterCount()
        {
            // Readiness is checked up front so the player sees a message rather than starting a
            // request while no ad is ready.
            if (!AdsMgr.S.GetAdInterface("Reward0").isAdReady)
            {
                TSingleton<FloatMessage>.S.ShowMsg("Ads is Not Ready.");
                return;
            }

            AdDisplayer.Builder().
                SetOnAdShowResultCallback(
                (isShowSuccess, isRewardSuccess, rewardID) =>
                {
                    if (isShowSuccess && isRewardSuccess)
                    {
                        // The tap-shooter count is raised before the analytics event so the event
                        // carries the updated count; on the ad path the panel closes only here, so
                        // a skipped or failed ad leaves it open.
                        PlayerInfoMgr.data.AddTapShooterTimes();

                        DataAnalysisMgr.S.CustomEvent("AddShooterPanel", PlayerInfoMgr.data.GetAddShooterTimes().ToString());

                        PlayerInfoMgr.data.AddTotalWatchADCount();

                        NewGamingPanel gamingPanel = TMonoSingleton<UIMgr>.S.FindPanel<UIID>(UIID.GamingPanel) as NewGamingPanel;

                        if (gamingPanel != null)
                        {
                            gamingPanel.AddShooterCountFull();

                            gamingPanel.CheckLastShowShooterPanleTime();
                        }

                        CloseSelfPanel();
                    }
                }).
                SetRewardID("Reward0").
                SetPlacementID("SkillReward").
                Show("AddShooterCount:" + 500);
        }

        protected override void OnOpen()
        {
            base.OnOpen();
        }

        protected override void OnPanelOpen(params object[] args)
        {
            base.OnPanelOpen(args);
            if (args == null || args.Length <= 0)
                return;
        }

        private void OnClosePanel()
        {
            CloseSelfPanel();
        }
    }
}
