/*
 * Prize wheel whose eight segments are built once at init and spun after a rewarded ad, or at once
 * when opened with arguments. A spin disables the buttons, rotates the background to the reward id
 * WheelMgr picks, then runs the handler named in that table row. When wheelData.AddChance fails, a
 * 7200 countdown starts, and countdown events refresh the timer and the draw button.
 */
using UnityEngine;
using Ixberex;
using UnityEngine.UI;
using DG.Tweening;

namespace SydaTia.Game
{
    public class WheelPanel : AbstractAnimPanel
    {
        [SerializeField]
        Image m_ImgSpin;
        [SerializeField]
        Text m_SpinCountText;
        [SerializeField]
        Button m_BtnClose;
        [SerializeField]
        Button m_BtnDraw;
        [SerializeField]
        Text m_TimeCount;
        [SerializeField]
        GameObject m_ObjWheelBase;
        [SerializeField]
        Transform m_WheelParent;
        [SerializeField]
        Transform m_BgTrans;
        [SerializeField]
        Text m_TxtScore;
        [SerializeField]
        Text m_TxtDes;
        bool m_IsWheel = false;
        int m_RewardCount = 8;
        /// <summary>
        /// Half of one 45-degree segment (360 / 8); InitWheelBg adds it and Wheel subtracts it, so
        /// the two must stay in step.
        /// </summary>
        float m_Offect = 22.5f;
        protected override void OnUIInit()
        {
            base.OnUIInit();
            InitWheelBg();
            m_BtnClose.onClick.AddListener(OnClickClose);
            m_BtnDraw.onClick.AddListener(OnClickDraw);
            TSingleton<EventSystem>.S.Register(EventID.OnWheelTimeCountDown, OnUpdateTimeCountUI);
            TSingleton<EventSystem>.S.Register(EventID.OnWheelTimeCountDownEnd, OnUpdateTimeCountEnd);
        }
        /// <summary>
        /// Removes the countdown handlers registered in OnUIInit so the event system stops calling
        /// this panel once it is disabled.
        /// </summary>
        private void OnDisable()
        {
            TSingleton<EventSystem>.S.UnRegister(EventID.OnWheelTimeCountDown, OnUpdateTimeCountUI);
            TSingleton<EventSystem>.S.UnRegister(EventID.OnWheelTimeCountDownEnd, OnUpdateTimeCountEnd);
        }
        private void OnUpdateTimeCountEnd(int key, params object[] param)
        {
            CheckSpinFree();
        }
        private void OnUpdateTimeCountUI(int key , params object[] param)
        {
            if (param == null || param.Length <= 0)
                return;
            // param[0] is unboxed with an int cast, so senders must pass an int.
            m_TimeCount.text = SetShowTime((int)param[0]);
        }

        protected override void OnPanelOpen(params object[] args)
        {
            base.OnPanelOpen(args);
            RegisterEvent<EventID>(EventID.OnCoinsAdd, UpdateGoldtext);
            // Called once directly so the coin text is current before any OnCoinsAdd event
            // arrives.
            UpdateGoldtext(0);
            CheckSpinFree();

            //Auto wheel
            if (args != null && args.Length > 0)
            {
                AudioMgr.S.PlaySound(SoundButton.defaultClickSound);
                CheckWheel();
            }
            
        }

        private void UpdateGoldtext(int key, params object[] args)
        {
            m_TxtScore.text = StringHelper.FormatBigMoney(PlayerInfoMgr.playerCoins);
        }

        void CheckSpinFree()
        {
            // A negative timeCount means no countdown is running; for example, chance 1 shows
            // FREE(2/3). The draw button is enabled only when no spin is running.
            if (PlayerInfoMgr.data.wheelData.timeCount < 0)
            {
                m_SpinCountText.text = $"FREE({3 - PlayerInfoMgr.data.wheelData.chance}/3)";
                m_TimeCount.gameObject.SetActive(false);
                m_ImgSpin.gameObject.SetActive(true);
                if (!m_IsWheel)
                {
                    m_BtnDraw.interactable = true;
                }
                
            }
            else
            {
                m_TimeCount.gameObject.SetActive(true);
                m_ImgSpin.gameObject.SetActive(false);
                m_TimeCount.text = SetShowTime(PlayerInfoMgr.data.wheelData.timeCount);
                m_BtnDraw.interactable = false;
            }
        }

        string SetShowTime(int sum)
        {
            // Example: 3725 gives h 1, m 2, s 5, shown as 01:02:05; D2 pads but does not cap
            // hours.
            int h = sum / 3600;
            int m = (sum - h * 3600) / 60;
            int s = sum - h * 3600 - m * 60;
            return $"{h:D2}:{m:D2}:{s:D2}";
        }

        private void Update()
        {
            if (!m_IsWheel)
            {
                // Runs every frame while idle, so once the countdown is over the draw button
                // follows ad readiness, overriding what CheckSpinFree set.
                if (PlayerInfoMgr.data.wheelData.timeCount >= 0)
                {
                    m_BtnDraw.interactable = false;
                }
                else
                {
                    m_BtnDraw.interactable = AdsMgr.S.GetAdInterface("Reward0").isAdReady;
                }
            }
        }

        protected override void OnPanelHideComplete()
        {
            base.OnPanelHideComplete();
            CloseSelfPanel();
        }

        void OnClickClose()
        {
            if (!m_IsWheel)
            {
                AudioMgr.S.PlaySound(SoundButton.defaultClickSound);
                HideSelfWithAnim();
            }
        }
        void OnClickDraw()
        {
            AudioMgr.S.PlaySound(SoundButton.defaultClickSound);
            // The spin itself starts only from OnAdFinishedEvent, when both show and reward
            // succeed.
            AdDisplayer.Builder().SetOnAdShowResultCallback(OnAdFinishedEvent).SetForceShow(true).SetPlacementID("BonusReward").Show("WheelPanel");
        }

        private void CheckWheel()
        {
            // The reward itself is granted later, in the tween's completion.
            Wheel();

            // A false AddChance starts WheelMgr's countdown with 7200, and the CheckSpinFree call
            // below then shows the timer and disables drawing.
            if (!AddChanceData())
            {
                TMonoSingleton<WheelMgr>.S.StartTimeCountDown(7200);
            }

            DataAnalysisMgr.S.CustomEvent(Define.CLICK_WHEEL_START);
            TSingleton<EventSystem>.S.Send(EventID.OnWheelPlay);

            CheckSpinFree();
        }

        private bool AddChanceData()
        {
            return PlayerInfoMgr.data.wheelData.AddChance(1);
        }

        private void OnAdFinishedEvent(bool isShowSuccess, bool isRewardSuccess, string rewardID)
        {
            if (isShowSuccess && isRewardSuccess)
            {
                CheckWheel();

                PlayerInfoMgr.data.AddTotalWatchADCount();
            }
        }

        private void InitWheelBg()
        {
            float angle = 360.0f / m_RewardCount;
            GameObject tmpObj = null;
            TDWheel tdWheel = null;
            for (int i = 0; i < m_RewardCount; i++)
            {
                tmpObj = Instantiate(m_ObjWheelBase, m_WheelParent);
                tmpObj.transform.localPosition = Vector3.zero;
                // Segment i sits at 45 * i + 22.5 degrees (i = 2 at 112.5) and shows table row i,
                // so rows 0 to 7 map to segments in order.
                tmpObj.transform.localRotation = Quaternion.Euler(new Vector3(0, 0, angle * i + m_Offect));
                tdWheel = TDWheelTable.GetData(i);
                tmpObj.GetComponent<WheelObjBase>().UpdateUI(tdWheel, this);
            }
        }

        private void Wheel()
        {
            EnableBtn(false);
            AudioMgr.S.PlaySound("Effect_wheel");
            float angle = 360.0f / m_RewardCount;

            int rewardId = TMonoSingleton<WheelMgr>.S.GetRandamRewardId();

            // The end angle is six full turns minus segment rewardId's own angle: rewardId 3 gives
            // 2160 - 135 - 22.5 = 2002.5. FastBeyond360 lets the tween run through all six turns
            // over 4.5 s.
            m_BgTrans.DORotate(new Vector3(0, 0, 360 * 6 - (rewardId) * angle - m_Offect), 4.5f, RotateMode.FastBeyond360).SetEase(Ease.InOutCubic).OnComplete(() => {
                TDWheel tdWheel = TDWheelTable.GetData(rewardId);
                TSingleton<HandlerMgr>.S.GetHandlerByName(tdWheel.handlerName).handler(tdWheel);
                EnableBtn(true);
            });
        }

        private void EnableBtn(bool enable)
        {
            m_IsWheel = !enable;
            m_BtnDraw.interactable = enable;
            m_BtnClose.interactable = enable;
        }

    }
}
