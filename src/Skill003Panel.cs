/*
 * Runs a per-frame countdown for skill 003 that is loaded from player data at init and extended by
 * rewarded ads up to a cap. Each frame Update refreshes the fill, subtracts deltaTime and shows
 * mm:ss. It saves the whole seconds left about once a second, and zero on expiry. A successful ad
 * adds time, saves it and restarts the skill in GameCtrl with the new duration.
 */
using UnityEngine;
using Ixberex;
using UnityEngine.UI;
using System;

namespace SydaTia.Game
{
    public class Skill003Panel : AbstractPanel
    {

        [SerializeField]
        private Button m_BtnBGBack;
        [SerializeField]
        private Button m_BtnSkill003;
        [SerializeField]
        private Text m_Skill003TimesText;
        [SerializeField]
        Image m_Skill003Fill;
        /// <summary>
        /// Seconds left as a float; persisted truncated to int.
        /// </summary>
        float CurSkill003DurTime;

        /// <summary>
        /// Time.time of the last save, used to throttle saves to roughly one per second.
        /// </summary>
        float LastSaveTime;
        /// <summary>
        /// Each ad adds 180 s, capped at 1800 s, so ten ads fill an empty timer.
        /// </summary>
        float AddEveryDurTime = 180;
        float MaxSkill003DurTime = 1800f;

        protected override void OnUIInit()
        {
            base.OnUIInit();

            if (m_BtnBGBack)
            {
                m_BtnBGBack.onClick.AddListener(Back);
            }

            CurSkill003DurTime = PlayerInfoMgr.data.GetSkill003DurTime();

            // With time left, the text stays unchanged until the first Update frame writes it.
            if (CurSkill003DurTime <= 0)
                m_Skill003TimesText.text = "00:00";

            LastSaveTime = Time.time;

            m_BtnSkill003.onClick.AddListener(OnSkill003ADClick);
        }

        private void Back()
        {
            NewGamingPanel gamingPanel = TMonoSingleton<UIMgr>.S.FindPanel<UIID>(UIID.GamingPanel) as NewGamingPanel;
            // The gaming panel is told to recheck its skill 003 time before this panel closes.
            gamingPanel.CheckSkill003DurTime();
            this.CloseSelfPanel();
        }

        private void OnSkill003ADClick()
        {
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
                        DataAnalysisMgr.S.CustomEvent("Skill", "003");

                        PlayerInfoMgr.data.AddTotalWatchADCount();

                        CurSkill003DurTime += AddEveryDurTime;
                        // Example: 1700 + 180 = 1880 is clamped to 1800, giving a fill of 1.0.
                        CurSkill003DurTime = Math.Min(CurSkill003DurTime, MaxSkill003DurTime);

                        LastSaveTime = Time.time;
                        PlayerInfoMgr.data.SaveSkill003DurTime((int)CurSkill003DurTime);
                        m_Skill003Fill.fillAmount = CurSkill003DurTime / MaxSkill003DurTime;

                        GameCtrl.S.Skill003(CurSkill003DurTime, false);
                    }
                }).
                SetRewardID("Reward0").
                SetPlacementID("SkillReward").
                Show("SkillReward:" +TDSkillTable.GetData(2).skillName);
        }

        private void Update()
        {
            //timer
            if ((Time.time - LastSaveTime) > 1f)
            {
                // Zero is written once the time runs out, below.
                if (CurSkill003DurTime > 0)
                {
                    PlayerInfoMgr.data.SaveSkill003DurTime((int)CurSkill003DurTime);
                    LastSaveTime = Time.time;
                }
            }
            if (CurSkill003DurTime > 0)
            {
                m_Skill003Fill.fillAmount = CurSkill003DurTime / MaxSkill003DurTime;
                CurSkill003DurTime -= Time.deltaTime;

                if (CurSkill003DurTime <= 0)
                {
                    // Clamping to zero keeps a negative remainder out of the save and stops this
                    // branch on later frames.
                    CurSkill003DurTime = 0;
                    PlayerInfoMgr.data.SaveSkill003DurTime(0);
                    m_Skill003TimesText.text = null;
                }
                else
                {
                    // Example: 125.4 s gives time_min 2 and time_sec (int)5.4 = 5, shown as 02:05;
                    // a null prefix concatenates as nothing, so 1800 s shows 30:00.
                    double time_min = Math.Floor(CurSkill003DurTime / 60);
                    int time_sec = (int)(CurSkill003DurTime - 60 * time_min);

                    string str_first = null;

                    if (time_min < 10)
                        str_first = "0";

                    string sec_first = null;

                    if (time_sec < 10)
                        sec_first = "0";

                    m_Skill003TimesText.text = str_first + Convert.ToString(time_min) + ":" + sec_first + Convert.ToString(time_sec);
                }

            }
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
    }
}
