/*
 * Drives the main in-play HUD. Its buttons start three skills, an ammo refill, a coin bonus, the
 * wheel, skins and the ground map. The skill, refill and bonus actions go through a rewarded ad
 * shown by AdDisplayer, and each of the three skills is free on its first tap. Each per-frame
 * check throttles itself by comparing a saved Time.time stamp. The remaining Skill003 time lives
 * in CurSkill003DurTime: it counts down each frame, is saved about once a second, and
 * CheckSkill003DurTime reloads it from saved data. OnOpen and OnClose own a bonus timer that
 * reposts itself, while OnEnable and OnDisable own the event handlers for gold text, the
 * multiplier label and the red point.
 */
using System;

namespace SydaTia.Game
{
    using DG.Tweening;
    using Ixberex;
    using UnityEngine.UI;
    using LitJson;
    using UnityEngine.Events;
    using UnityEngine;

    /// <summary>
    /// Main in-play panel. Update drives four checks each frame: the Skill003 countdown, the
    /// ammo-empty prompt, the flying skill offer and the next-map hint. Listeners are added in
    /// OnUIInit, event registrations in OnEnable.
    /// </summary>
    public class NewGamingPanel : AbstractPanel
    {

        [SerializeField]
        private Button m_MyDebugBtn;

        [SerializeField]
        private Button m_AttributeTabBtn;
        [SerializeField]
        private Button m_SkillTabBtn;
        [SerializeField]
        private Image[] m_TabListImg;

        [SerializeField]
        private ScrollRect m_ScrollRect;
        [SerializeField]
        private GrassValueItem m_GrassValueItem;
        [SerializeField]
        private FireAutomaticItem m_FireAutoItem;
        [SerializeField]
        private FireManualItem m_FireManualItem;
        [SerializeField]
        private Text m_GoldText;

        [SerializeField]
        private WeaponItemBtn[] m_WeaponItemBtns;
        [SerializeField]
        private Text m_GoldAddText;
        /// <summary>
        /// Target scale for the gold text pop in SetGoldSize; OnUIInit sets it to 1.1.
        /// </summary>
        private float goldSize;

        [SerializeField]
        private Button m_BonusButton;
        [SerializeField]
        private Text m_BonusGetLabel;

        [SerializeField]
        private Button m_GuideBtn;

        [SerializeField]
        private Image m_RedPoint;

        [SerializeField]
        private Button m_BtnWheel;
        [SerializeField]
        private Button m_BtnSkin;

        [SerializeField]
        private Button m_BtnSkill001;
        [SerializeField]
        private Button m_BtnSkill002;
        [SerializeField]
        private Button m_BtnSkill003;

        [SerializeField]
        private Button m_BtnAddShooter;
        [SerializeField]
        private Text m_ShooterText;
        [SerializeField]
        private Image ShooterDur;
        /// <summary>
        /// Time.time of the last Skill003 save, used to limit the periodic save to about once a
        /// second.
        /// </summary>
        private float LastSaveTime;
        /// <summary>
        /// Start of the 10 s wait before ShooterCountCheckUI may open the empty-ammo panel.
        /// </summary>
        private float LastShowShooterPanleTime;
        private float AddEveryDurTime = 180;
        private float MaxSkill003DurTime = 1800;
        /// <summary>
        /// Remaining Skill003 seconds, kept between 0 and MaxSkill003DurTime.
        /// </summary>
        private float CurSkill003DurTime = 0;

        [SerializeField]
        private Text Skill002TimesShow;
        [SerializeField]
        private Image Skill003Dur;
        /// <summary>
        /// Coin amount of the current bonus offer, set by DoShowBonus and paid out by ADGetBouns.
        /// </summary>
        private BigInteger m_BonusNum;
        /// <summary>
        /// Timer handle of the latest bonus post, so OnOpen and OnClose can cancel it.
        /// </summary>
        private int m_BonusTimerID;
        private bool isShowSkillADFree;
        [SerializeField]
        private Image Skill003A;
        [SerializeField]
        private Image Skill003B;
        [SerializeField]
        private Button Btn_Skill003B;
        [SerializeField]
        private Button MapBtn;
        [SerializeField]
        private Image WheelTips;
        Tween WheelTipsTweenAnim;

        [SerializeField]
        private Image Skill003Tips;
        Tween Skill003TweenAnim;
        [SerializeField]
        private GameObject m_IosRestore;
        [SerializeField]
        private ScrollRect m_Scroll;
        /// <summary>
        /// True while Skill003Panel is open; Skill003DurTimeCheckUI skips its periodic save while
        /// it is set.
        /// </summary>
        public bool Skill003UIPanel;

        public Image TapPowerTips;
        Tween TapPowerTipsTweenAnim;

        [SerializeField]
        private Image VedioSkill003Image;

        /// <summary>
        /// Starts an endless pulse down to 90% scale and back every 0.5 s. The active check stops a
        /// second call from stacking another tween on top of an already shrunken scale.
        /// </summary>
        public void ShowTapPowerTips()
        {
            if (TapPowerTips.gameObject.activeInHierarchy)
            {
                return;
            }
            TapPowerTips.gameObject.SetActive(true);
            TapPowerTipsTweenAnim = TapPowerTips.transform.DOScale(TapPowerTips.transform.localScale * 0.9f, 0.5f).SetEase(Ease.InQuart).SetLoops(-1, LoopType.Yoyo);
        }
        public void HideTapPowerTips()
        {
            if (TapPowerTipsTweenAnim != null)
            {
                // Rewind before Kill puts the tip back at its start scale. Killing alone could
                // leave it part-shrunk, and the next Show would then pulse from that smaller size.
                TapPowerTipsTweenAnim.Rewind();
                TapPowerTipsTweenAnim.Kill();
            }
            TapPowerTips.gameObject.SetActive(false);
        }

        public void OpenWeelPanel()
        {
            m_BtnWheel.gameObject.SetActive(true);
            ShowWheelTips();
        }
        public void ShowWheelTips()
        {
            if (WheelTips.gameObject.activeInHierarchy)
            {
                return;
            }
            WheelTips.gameObject.SetActive(true);
            // 80 yoyo loops of 0.5 s give about 40 s of pulsing, after which the tip hides itself.
            // Unlike the other tips, this one ends without a Hide call.
            WheelTipsTweenAnim = WheelTips.transform.DOScale(WheelTips.transform.localScale * 0.9f, 0.5f).SetEase(Ease.InQuart).SetLoops(80, LoopType.Yoyo).OnComplete(() =>
            {
                WheelTips.gameObject.SetActive(false);
                WheelTips.transform.DOKill();
            });
        }
        public void HideWheelTips()
        {
            if (WheelTipsTweenAnim != null)
            {
                WheelTipsTweenAnim.Rewind();
                WheelTipsTweenAnim.Kill();
            }
            WheelTips.gameObject.SetActive(false);
        }

        public void ShowSkill003Tips()
        {
            if (Skill003Tips.gameObject.activeInHierarchy)
            {
                return;
            }
            Skill003Tips.gameObject.SetActive(true);
            // Same endless pulse as TapPowerTips; only HideSkill003Tips stops it.
            Skill003TweenAnim = Skill003Tips.transform.DOScale(Skill003Tips.transform.localScale * 0.9f, 0.5f).SetEase(Ease.InQuart).SetLoops(-1, LoopType.Yoyo);

        }
        public void HideSkill003Tips()
        {
            if (Skill003TweenAnim != null)
            {
                Skill003TweenAnim.Rewind();
                Skill003TweenAnim.Kill();
            }
            Skill003Tips.gameObject.SetActive(false);

        }
        /// <summary>
        /// Skill003 adds AddEveryDurTime (180 s) to the remaining time, capped at
        /// MaxSkill003DurTime (1800 s). For example, 1700 s plus 180 gives 1800, not 1880. The
        /// first tap ever is free; every later tap needs a rewarded ad.
        /// </summary>
        private void OnSkill003ADClick()
        {
            // A tap count of 0 marks the free first use. AddSkill003TapTimes below moves every
            // later tap to the ad branch, and from then on VedioSkill003Image is shown, matching
            // the check in OnUIInit.
            if (DataClassHandler<GameData>.data.GetSkill003TapTimes() == 0)
            {
                HideSkill003Tips();
                Skill002TimesShow.gameObject.SetActive(true);
                CurSkill003DurTime += AddEveryDurTime;
                CurSkill003DurTime = Math.Min(CurSkill003DurTime, MaxSkill003DurTime);
                // Resetting LastSaveTime along with the explicit save keeps the periodic save from
                // writing again in the same second.
                LastSaveTime = Time.time;
                DataClassHandler<GameData>.data.SaveSkill003DurTime((int)CurSkill003DurTime);
                GameCtrl.S.Skill003(CurSkill003DurTime, false);
                DataClassHandler<GameData>.data.AddSkill003TapTimes();
                // Only the free path hides m_BtnSkill003. Skill003DurTimeCheckUI shows it again
                // when the time runs out.
                this.m_BtnSkill003.gameObject.SetActive(false);
                VedioSkill003Image.gameObject.SetActive(true);
            }
            else
            {
                // The readiness check returns before any state changes. The time is added only
                // when the callback reports both a shown ad and a granted reward.
                if (!AdsMgr.S.GetAdInterface("Reward0").isAdReady)
                {
                    FloatMessage.S.ShowMsg("Ads is Not Ready.");
                    return;
                }
                AdDisplayer.Builder().SetOnAdShowResultCallback((isShowSuccess, isRewardSuccess, rewardID) =>
                {
                    if (isShowSuccess && isRewardSuccess)
                    {
                        DataAnalysisMgr.S.CustomEvent("Skill", "003");
                        DataClassHandler<GameData>.data.AddTotalWatchADCount();
                        Skill002TimesShow.gameObject.SetActive(true);
                        CurSkill003DurTime += AddEveryDurTime;
                        CurSkill003DurTime = Math.Min(CurSkill003DurTime, MaxSkill003DurTime);
                        LastSaveTime = Time.time;
                        DataClassHandler<GameData>.data.SaveSkill003DurTime((int)CurSkill003DurTime);
                        GameCtrl.S.Skill003(CurSkill003DurTime, false);
                        // On the free path the fill waits for the next Update; here it is set at
                        // once.
                        Skill003Dur.fillAmount = CurSkill003DurTime / MaxSkill003DurTime;
                    }
                }).SetRewardID("Reward0").SetPlacementID("SkillReward").Show("SkillReward:" + TDSkillTable.GetData(2).skillName);
            }
        }

        /// <summary>
        /// The countdown keeps running while the panel is open, but nothing is saved until
        /// CheckSkill003DurTime clears the flag.
        /// </summary>
        private void OnOpenSkill003Panel()
        {
            Skill003UIPanel = true;
            UIMgr.S.OpenTopPanel<UIID>(UIID.Skill003Panel, null);
        }
        /// <summary>
        /// Reloads the remaining Skill003 time from saved data, sets the A and B images to match,
        /// and passes the time to GameCtrl.S.Skill003. At 0 or less it shows Skill003A and clears
        /// the countdown text. Because it reads the saved value, any countdown since the last save
        /// is replaced by that value.
        /// </summary>
        public void CheckSkill003DurTime() {
            CurSkill003DurTime = DataClassHandler<GameData>.data.GetSkill003DurTime();
            if (CurSkill003DurTime <= 0)
            {
                Skill003A.gameObject.SetActive(true);
                Skill003B.gameObject.SetActive(false);
                Skill002TimesShow.text = null;
                Skill002TimesShow.gameObject.SetActive(false);
            }
            else
            {
                Skill003A.gameObject.SetActive(false);
                Skill003B.gameObject.SetActive(true);
            }
            LastSaveTime = Time.time;
            GameCtrl.S.Skill003(CurSkill003DurTime, true);
            Skill003UIPanel = false;
        }
        /// <summary>
        /// Same free-first-then-ad pattern as Skill003 but with no duration. The first tap calls
        /// GameCtrl.S.Skill001 and hides the button; the raised tap count moves later taps to the
        /// ad branch.
        /// </summary>
        private void OnSkill001ADClick()
        {
            if (DataClassHandler<GameData>.data.GetSkill001TapTimes() == 0)
            {
                GameCtrl.S.Skill001();
                DataClassHandler<GameData>.data.AddSkill001TapTimes();
                this.m_BtnSkill001.gameObject.SetActive(false);
            }
            else {
                // While GameCtrl.S.Skill1 is 1 the tap is ignored before the ad check, so no ad is
                // requested.
                if (GameCtrl.S.Skill1 == 1)
                {
                    return;
                }
                if (!AdsMgr.S.GetAdInterface("Reward0").isAdReady)
                {
                    FloatMessage.S.ShowMsg("Ads is Not Ready.");
                    return;
                }
                AdDisplayer.Builder().SetOnAdShowResultCallback((isShowSuccess, isRewardSuccess, rewardID) =>
                {
                    if (isShowSuccess && isRewardSuccess)
                    {
                        m_BtnSkill001.gameObject.SetActive(false);
                        DataClassHandler<GameData>.data.AddTotalWatchADCount();
                        GameCtrl.S.Skill001();
                    }
                }).SetRewardID("Reward0").SetPlacementID("SkillReward").Show("SkillReward:" + TDSkillTable.GetData(0).skillName);
            }
        }
        /// <summary>
        /// Mirrors OnSkill001ADClick for the second skill, gated on GameCtrl.S.Skill2 and labelled
        /// from TDSkillTable row 1.
        /// </summary>
        private void OnSkill002ADClick()
        {
            if (DataClassHandler<GameData>.data.GetSkill002TapTimes() == 0)
            {
                GameCtrl.S.Skill002();
                DataClassHandler<GameData>.data.AddSkill002TapTimes();
                this.m_BtnSkill002.gameObject.SetActive(false);
            }
            else {
                if (GameCtrl.S.Skill2 == 1)
                {
                    return;
                }
                if (!AdsMgr.S.GetAdInterface("Reward0").isAdReady)
                {
                    FloatMessage.S.ShowMsg("Ads is Not Ready.");
                    return;
                }
                AdDisplayer.Builder().SetOnAdShowResultCallback((isShowSuccess, isRewardSuccess, rewardID) =>
                {
                    if (isShowSuccess && isRewardSuccess)
                    {
                        DataClassHandler<GameData>.data.AddTotalWatchADCount();
                        m_BtnSkill002.gameObject.SetActive(false);
                        GameCtrl.S.Skill002();
                    }
                }).SetRewardID("Reward0").SetPlacementID("SkillReward").Show("SkillReward:" + TDSkillTable.GetData(1).skillName);
            }
        }
        /// <summary>
        /// Runs every frame. The save is limited to once a second and truncates to whole seconds,
        /// so 125.7 is stored as 125, and a reload can come back up to about a second plus the
        /// fraction higher.
        /// </summary>
        private void Skill003DurTimeCheckUI()
        {
            if (Time.time - LastSaveTime > 1.0f && CurSkill003DurTime > 0 && !Skill003UIPanel)
            {
                DataClassHandler<GameData>.data.SaveSkill003DurTime((int)CurSkill003DurTime);
                LastSaveTime = Time.time;
            }
            if (CurSkill003DurTime > 0)
            {
                if (!Skill003B.gameObject.activeInHierarchy) {
                    Skill003B.gameObject.SetActive(true);
                }
                if (Skill003A.gameObject.activeInHierarchy) {
                    Skill003A.gameObject.SetActive(false);
                }
                // The fill is computed before deltaTime is subtracted, so it trails the countdown
                // by one frame; 900 of 1800 s reads 0.5.
                Skill003Dur.fillAmount = CurSkill003DurTime / MaxSkill003DurTime;
                CurSkill003DurTime -= Time.deltaTime;
                // On reaching zero the time is clamped and saved as 0 at once, the Skill003 button
                // returns, the images swap back and the countdown text is cleared.
                if (CurSkill003DurTime <= 0)
                {
                    CurSkill003DurTime = 0;
                    DataClassHandler<GameData>.data.SaveSkill003DurTime(0);
                    m_BtnSkill003.gameObject.SetActive(true);
                    Skill003B.gameObject.SetActive(false);
                    Skill003A.gameObject.SetActive(true);
                    Skill002TimesShow.text = null;
                    Skill002TimesShow.gameObject.SetActive(false);
                }
                else
                {
                    if (!Skill002TimesShow.gameObject.activeInHierarchy) {
                        Skill002TimesShow.gameObject.SetActive(true);
                    }
                    // Worked example: 125.7 s gives minute = floor(2.095) = 2 and second =
                    // (int)5.7 = 5. Both get a leading "0", so the text reads "02:05". At the 1800
                    // s cap it reads "30:00".
                    double minute = Math.Floor(CurSkill003DurTime / 60f);
                    int second = (int)(CurSkill003DurTime - 60f * minute);
                    string minuteStr = null;
                    string secondStr = null;
                    if (minute < 10)
                        minuteStr = "0";
                    if (second < 10)
                        secondStr = "0";

                    Skill002TimesShow.text = minuteStr + Convert.ToString(minute) + ":" + secondStr + Convert.ToString(second);
                }
            }
        }
        /// <summary>
        /// Time.time when the last fly offer ended or was skipped; starting at 0, the first offer
        /// can come once 25 s of play time have passed.
        /// </summary>
        private float LastTime;
        /// <summary>
        /// True while an offer animation runs, which blocks a second offer.
        /// </summary>
        private bool IsFlySkill;
        /// <summary>
        /// Holds the ProcessFunction that steps the offer animation.
        /// </summary>
        private ProcessFunction FlyAD;
        /// <summary>
        /// Every 25 s, from mission 3 on and while GameCtrl.S.IsOverEightPerCent is true, picks
        /// Skill001 or Skill002 at random and plays FlySkill001 on its animator. While the ad is
        /// not ready nothing changes, so the check runs again on the next frame.
        /// </summary>
        private void FlySkillCheckUI()
        {
            if (Time.time - LastTime >= 25.0f && !IsFlySkill && DataClassHandler<GameData>.data.GetCurMissionNum() >= 3 && GameCtrl.S.IsOverEightPerCent())
            {
                if (!AdsMgr.S.GetAdInterface("Reward0").isAdReady) {
                    return;
                }
                IsFlySkill = true;
                Animator Target = null;
                // Range(0, 100) gives 0–99, so rd <= 50 picks Skill002 for 51 values and Skill001
                // for 49.
                int rd = UnityEngine.Random.Range(0, 100);
                if (rd <= 50)
                {
                    Target = m_BtnSkill002.GetComponent<Animator>();
                    if (DataClassHandler<GameData>.data.GetSkill002TapTimes() != 0)
                    {
                        // If the button's free use is already spent, child 0 is hidden, as
                        // OnUIInit does.
                        m_BtnSkill002.transform.GetChild(0).gameObject.SetActive(false);
                    }
                }
                else
                {
                    Target = m_BtnSkill001.GetComponent<Animator>();
                    if (DataClassHandler<GameData>.data.GetSkill001TapTimes() != 0)
                    {
                        m_BtnSkill001.transform.GetChild(0).gameObject.SetActive(false);
                    }
                }
                // If Skill2 is 1, the offer always moves to Skill001. Otherwise, if Skill1 is 1,
                // the offer is dropped and the 25 s wait restarts. When both are 1 the first
                // branch wins, so Skill001 is still offered.
                if (GameCtrl.S.Skill2 == 1) {
                    Target = m_BtnSkill001.GetComponent<Animator>();
                }
                else if (GameCtrl.S.Skill1 == 1)
                {
                    Target.enabled = false;
                    Target = null;
                    LastTime = Time.time;
                    IsFlySkill = false;
                    return;
                }

                Target.gameObject.SetActive(true);
                Target.enabled = true;
                // Each tick plays the animation at the normalized time it receives. The end
                // callback turns the animator off and restarts the 25 s wait.
                FlyAD = new ProcessFunction(0, 0, 1, 15, delegate (float time)
                  {
                      if (Target.enabled)
                      {
                          Target.Play("FlySkill001", 0, time);
                      }
                  }, delegate ()
                  {
                      Target.enabled = false;
                      LastTime = Time.time;
                      IsFlySkill = false;
                  });
            }
        }
        /// <summary>
        /// Time.time of the last map check, so GroundCheckUI's body runs about once a second.
        /// </summary>
        private float CoinCheck;
        private Tween MapBtnTween;
        /// <summary>
        /// At ground level 12 the map button is hidden. Otherwise the next level's TDGroundTable
        /// cost is raised by 20%: a cost of 1000 needs more than 1200 coins to start the pulsing
        /// hint. Below the threshold the hint stops and the button turns gray; at or above it the
        /// button is white.
        /// </summary>
        private void GroundCheckUI() {
            if (Time.time - CoinCheck > 1.0f ) {
                if (DataClassHandler<GameData>.data.GetGroundLv() == 12)
                {
                    if (MapBtn.gameObject.activeInHierarchy)
                    {
                        MapBtn.gameObject.SetActive(false);
                    }
                    CoinCheck = Time.time;
                    return;
                }

                string unlockCostStr = TDGroundTable.GetData(DataClassHandler<GameData>.data.GetGroundLv() + 1).unlockCost;
                BigInteger needCoin = new BigInteger(unlockCostStr) * new BigInteger(12L) / new BigInteger(10L);
                if (PlayerInfoMgr.playerCoins.CompareTo(needCoin) > 0)
                {
                    // With the hint already showing, this returns before CoinCheck is reset, so
                    // the branch is entered again on each frame while coins stay above the
                    // threshold.
                    if (MapBtn.gameObject.transform.GetChild(0).gameObject.activeInHierarchy) {
                        return;
                    }
                    MapBtnTween = MapBtn.gameObject.transform.GetChild(0).transform.DOScale(MapBtn.gameObject.transform.GetChild(0).transform.localScale * 0.9f, 0.5f).SetEase(Ease.InQuart).SetLoops(-1, LoopType.Yoyo);
                    MapBtn.gameObject.transform.GetChild(0).gameObject.SetActive(true);
                }if (PlayerInfoMgr.playerCoins.CompareTo(needCoin) < 0)
                {
                    // Rewind puts child 0 back at its start scale before Kill, so the next pulse
                    // starts from full size.
                    if (MapBtnTween != null)
                    {
                        MapBtnTween.Rewind();
                        MapBtnTween.Kill();
                    }
                    if (MapBtn.gameObject.transform.GetChild(0).gameObject.activeInHierarchy) {
                        MapBtn.gameObject.transform.GetChild(0).gameObject.SetActive(false);
                    }
                    MapBtn.gameObject.GetComponent<Image>().color = Color.gray;
                }
                else {
                    MapBtn.gameObject.GetComponent<Image>().color = Color.white;
                }
                CoinCheck = Time.time;
            }
        }

        /// <summary>
        /// ShooterCountCheckUI does nothing while this is null. The prompt and the refills act on
        /// GameCtrl.S.MainShooter instead.
        /// </summary>
        public Shooter MainShooter;
        /// <summary>
        /// After 10 s from LastShowShooterPanleTime, an empty MainShooter opens ShooterPanel and
        /// sets IsUIStop. The timer is not reset here; CheckLastShowShooterPanleTime resets it and
        /// clears IsUIStop.
        /// </summary>
        private void ShooterCountCheckUI()
        {
            if (Time.time - LastShowShooterPanleTime > 10f)
            {
                if (MainShooter == null) {
                    return;
                }
                if (MainShooter.LastCount == 0)
                {
                    UIMgr.S.OpenTopPanel<UIID>(UIID.ShooterPanel, null);
                    GameCtrl.S.MainShooter.IsUIStop = true;
                }
            }
        }
        /// <summary>
        /// The refill button shows at 0 or less and hides at 50 or more; counts from 1 to 49 keep
        /// its state, so refilling to 30 after empty leaves it visible. The fill is Count/250, so
        /// 125 gives 0.5.
        /// </summary>
        public void ShowShooterCount(int Count) {
            m_ShooterText.text = Count + "/250";
            ShooterDur.fillAmount = Count / 250f;
            if (Count <= 0)
            {
                m_BtnAddShooter.gameObject.SetActive(true);
            }
            else if (Count >= 50f) {
                m_BtnAddShooter.gameObject.SetActive(false);
            }
        }
        /// <summary>
        /// After a rewarded ad, refills GameCtrl.S.MainShooter to Shooter.MAX_COUNT and shows
        /// 250/250. Unlike AddShooterCountFull, this path neither calls SetShooterCount nor clears
        /// IsUIStop.
        /// </summary>
        private void OnAddShooterCount() {
            if (!AdsMgr.S.GetAdInterface("Reward0").isAdReady)
            {
                FloatMessage.S.ShowMsg("Ads is Not Ready.");
                return;
            }
            AdDisplayer.Builder().SetOnAdShowResultCallback((isShowSuccess, isRewardSuccess, rewardID) =>
            {
                if (isShowSuccess && isRewardSuccess)
                {
                    DataClassHandler<GameData>.data.AddTotalWatchADCount();
                    GameCtrl.S.MainShooter.LastCount = Shooter.MAX_COUNT;
                    ShooterDur.fillAmount = 1;
                    m_ShooterText.text = "250/250";
                    m_BtnAddShooter.gameObject.SetActive(false);
                }
            }).SetRewardID("Reward0").SetPlacementID("SkillReward").Show("AddShooterCount:" + 250);
        }
        /// <summary>
        /// Refills without an ad, saves the full count and lets the shooter run again by clearing
        /// IsUIStop.
        /// </summary>
        public void AddShooterCountFull() {
            GameCtrl.S.MainShooter.LastCount = Shooter.MAX_COUNT;
            DataClassHandler<GameData>.data.SetShooterCount(Shooter.MAX_COUNT);
            ShooterDur.fillAmount = 1;
            GameCtrl.S.MainShooter.IsUIStop = false;
            m_ShooterText.text = "250/250";
            m_BtnAddShooter.gameObject.SetActive(false);
        }
        /// <summary>
        /// Handles AddWatchADCount. While the total ad count is 1 or less and the red point is
        /// hidden, it shows the red point and opens TopTipsPanel; OnAttributeTabClick hides it
        /// again.
        /// </summary>
        private void OnRedPoint(int key, params object[] param)
        {
            if (DataClassHandler<GameData>.data.GetTotalWatchADCount() <= 1 && !m_RedPoint.gameObject.activeSelf)
            {
                m_RedPoint.gameObject.SetActive(true);
                UIMgr.S.OpenTopPanel<UIID>(UIID.TopTipsPanel, null);
            }
        }

        /// <summary>
        /// Sets the check stamps to now, so the shooter prompt and the map check each wait one full
        /// interval first. It then loads the Skill003 state and wires the listeners, with button
        /// visibility taken from saved tap counts and the ground level.
        /// </summary>
        protected override void OnUIInit()
        {
            LastShowShooterPanleTime = Time.time;
            CoinCheck = Time.time;
            m_GrassValueItem.InitUI();
            m_FireAutoItem.InitUI();
            m_FireManualItem.InitUI();
            CheckSkill003DurTime();
            this.SetAddGold(TDGroundTable.GetData(DataClassHandler<GameData>.data.GetGroundLv()).dsc);
            // The wheel button appears from mission id 3 on or above ground level 1.
            if (GameCtrl.S.TDMission.id >= 3 || DataClassHandler<GameData>.data.GetGroundLv() > 1)
            {
                m_BtnWheel.gameObject.SetActive(true);
            }
            // The skill animators stay off until FlySkillCheckUI turns one on for an offer.
            m_BtnSkill001.GetComponent<Animator>().enabled = false;
            m_BtnSkill002.GetComponent<Animator>().enabled = false;
            for (int i = 0; i < m_WeaponItemBtns.Length; i++)
            {
                m_WeaponItemBtns[i].InitWeaponData(i);
            }

            m_ScrollRect.onValueChanged.AddListener(UpdateScrollUI);

            m_BonusButton.onClick.AddListener(ADGetBouns);

            m_SkillTabBtn.onClick.AddListener(OnSkillTabClick);

            m_AttributeTabBtn.onClick.AddListener(OnAttributeTabClick);
            isShowSkillADFree = false;
            goldSize = 1.1f;
            VedioSkill003Image.gameObject.SetActive(DataClassHandler<GameData>.data.GetSkill003TapTimes()>0);


            if (this.m_BtnWheel != null)
            {
                this.m_BtnWheel.onClick.AddListener(OnClickWheel);
            }
            m_BtnSkin.onClick.AddListener(OnClickSkin);
            if (this.m_BtnSkill001 != null)
            {
                this.m_BtnSkill001.onClick.AddListener(OnSkill001ADClick);
                if (DataClassHandler<GameData>.data.GetSkill001TapTimes() != 0)
                {
                    m_BtnSkill001.transform.GetChild(0).gameObject.SetActive(false);
                }
            }
            if (this.m_BtnSkill002 != null)
            {
                this.m_BtnSkill002.onClick.AddListener(OnSkill002ADClick);
                if (DataClassHandler<GameData>.data.GetSkill002TapTimes() != 0)
                {
                    m_BtnSkill002.transform.GetChild(0).gameObject.SetActive(false);
                }
            }
            if (this.m_BtnSkill003 != null)
            {
                this.m_BtnSkill003.onClick.AddListener(OnSkill003ADClick);
            }
            if (Btn_Skill003B != null)
            {
                Btn_Skill003B.onClick.AddListener(OnOpenSkill003Panel);
            }
            if (m_BtnAddShooter != null)
            {
                m_BtnAddShooter.onClick.AddListener(OnAddShooterCount);
                m_BtnAddShooter.gameObject.SetActive(false);
                // The refill button starts visible only when the saved shooter count is 0 or less.
                if (DataClassHandler<GameData>.data.CurShooterCount <= 0) {
                    m_BtnAddShooter.gameObject.SetActive(true);
                }
            }
            // At level 12 the button is shown here, then hidden by GroundCheckUI about a second
            // later.
            if (DataClassHandler<GameData>.data.GetGroundLv() <= 12)
            {
                MapBtn.gameObject.SetActive(true);
                MapBtn.onClick.AddListener(OpenLevelMapPanel);
            }
            else {
                MapBtn.gameObject.SetActive(false);
            }
            // Uses the same 250 scale as ShowShooterCount.
            ShooterDur.fillAmount = DataClassHandler<GameData>.data.CurShooterCount / 250f;
            m_ShooterText.text = DataClassHandler<GameData>.data.CurShooterCount + "/250";
        }
        public void SetAddGold(string vlaue)
        {
            m_GoldAddText.text = "X " + vlaue;
        }
        /// <summary>
        /// Starts the random bonus cycle, in place of one an earlier open started. A bonus is offered
        /// every 45–75 s, and DoShowBonus reposts itself until the panel closes.
        /// </summary>
        protected override void OnOpen()
        {
            base.OnOpen();
            this.m_GoldText.text = PlayerInfoMgr.playerCoins.ToString();
            // Sets the first delay; DoShowBonus picks each later one in the same 45–75 s range.
            int time = RandomHelper.Range(45, 75);
            TMonoSingleton<Timer>.S.Cancel(m_BonusTimerID);
            m_BonusTimerID = TMonoSingleton<Timer>.S.Post2Scale(DoShowBonus, time, 1);
            // The guide on m_GuideBtn shows only while GetIsOnlockGuide is 0 or less, and
            // SetIsOnLockGuide is called right after it.
            if (DataClassHandler<GameData>.data.GetIsOnlockGuide() <= 0)
            {
                GuideShowControl.S.ShowGuideByButton(m_GuideBtn.rectTransform(),-1);
                DataClassHandler<GameData>.data.SetIsOnLockGuide();
            }
        }
        void OnSkinLvlRefresh(int key, params object[] param)
        {
            this.SetAddGold(TDGroundTable.GetData(DataClassHandler<GameData>.data.GetGroundLv()).dsc);
        }
        public void OnAttributeTabClick()
        {
            // Scroll targets are 0.31 for attributes, -0.05 for skills and 1.02 for settings, each
            // over 0.25 s; UpdateScrollUI then sets the tab highlight.
            m_ScrollRect.DoScrollHorizontal(0.31f, 0.25f);
            if (m_RedPoint.gameObject.activeSelf)
            {
                m_RedPoint.gameObject.SetActive(false);
            }
        }
        public void OnSkillTabClick()
        {
            m_ScrollRect.DoScrollHorizontal(-0.05f, 0.25f);
        }
        public void OnSettingTabClick()
        {
            m_ScrollRect.DoScrollHorizontal(1.02f, 0.25f);
        }

        /// <summary>
        /// Positions below 0.17 light tab 0 and positions up to 1.0 light tab 1. Beyond 1.0, as
        /// after the settings scroll to 1.02, the highlight is left as it was.
        /// </summary>
        void UpdateScrollUI(Vector2 arg0)
        {
            if (m_ScrollRect.horizontalNormalizedPosition < 0.17f)
            {
                SetTabState(0);
            }
            else if (m_ScrollRect.horizontalNormalizedPosition <= 1.0f)
            {
                SetTabState(1);
            }
        }

        /// <summary>
        /// Activates only the image at index v; an index outside the array hides them all.
        /// </summary>
        void SetTabState(int v)
        {
            for (int i = 0; i < m_TabListImg.Length; i++)
            {
                if (i == v)
                {
                    m_TabListImg[i].gameObject.SetActive(true);
                }
                else
                {
                    m_TabListImg[i].gameObject.SetActive(false);
                }
            }
        }

        /// <summary>
        /// Here the coin text is formatted with FormatBigMoney, while OnOpen writes the raw
        /// BigInteger ToString.
        /// </summary>
        void UpdateGoldtext(int key, params object[] param)
        {
            this.m_GoldText.text = StringHelper.FormatBigMoney(PlayerInfoMgr.playerCoins);
            SetGoldSize(goldSize);
        }
        /// <summary>
        /// Paired with the removals in OnDisable, so a hidden panel gets its events again when shown.
        /// </summary>
        void OnEnable()
        {
            TSingleton<EventSystem>.S.Register(EventID.OnCoinsAdd, UpdateGoldtext);
            TSingleton<EventSystem>.S.Register(EventID.OnSkinLvlRefresh, OnSkinLvlRefresh);
            TSingleton<EventSystem>.S.Register(EventID.AddWatchADCount, OnRedPoint);
        }
        void OnDisable()
        {
            TSingleton<EventSystem>.S.UnRegister(EventID.OnCoinsAdd, UpdateGoldtext);
            TSingleton<EventSystem>.S.UnRegister(EventID.OnSkinLvlRefresh, OnSkinLvlRefresh);
            TSingleton<EventSystem>.S.UnRegister(EventID.AddWatchADCount, OnRedPoint);
        }
        /// <summary>
        /// Starts a 0.1 s pop up to size and back only when the scale is exactly one, so coin
        /// events during a pop don't stack tweens.
        /// </summary>
        void SetGoldSize(float size)
        {
            if (m_GoldText.transform.localScale == Vector3.one)
            {
                m_GoldText.transform.DOScale(size, 0.1f).OnComplete(() =>
                {
                    m_GoldText.transform.DOScale(1f, 0.1f);
                });
            }
        }

        /// <summary>
        /// The bonus, base coin times Define.BONUS_COIN_RATE, is offered only when the ad is ready.
        /// The next 45–75 s post happens either way and replaces m_BonusTimerID, so OnClose always
        /// cancels the latest one.
        /// </summary>
        private void DoShowBonus(int v)
        {
            if (AdsMgr.S.GetAdInterface("Reward0").isAdReady)
            {
                m_BonusNum = GameCtrl.S.GetBaseCoin() * Define.BONUS_COIN_RATE;
                m_BonusGetLabel.text = StringHelper.FormatBigBonus(m_BonusNum);
                m_BonusButton.gameObject.SetActive(true);
                ShowBounsAnim();
            }
            int time = RandomHelper.Range(45, 75);
            m_BonusTimerID = TMonoSingleton<Timer>.S.Post2Scale(DoShowBonus, time, 1);
        }
        protected override void OnClose()
        {
            base.OnClose();
            TMonoSingleton<Timer>.S.Cancel(m_BonusTimerID);
        }

        private void ShowBounsAnim()
        {
            // The 20 s shake (10 degrees on z, vibrato 20, randomness 90) is the whole offer
            // window; OnAnimComplete hides the button when it ends.
            m_BonusButton.transform.DOShakeRotation(20, new Vector3(0, 0, 10), 20, 90).OnComplete(OnAnimComplete);
        }

        private void OnAnimComplete()
        {
            m_BonusButton.gameObject.SetActive(false);
        }
        public void CheckLastShowShooterPanleTime() {
            LastShowShooterPanleTime = Time.time;
            GameCtrl.S.MainShooter.IsUIStop = false;
        }
        private void ADGetBouns()
        {
            // Pays out m_BonusNum as last set by DoShowBonus.
            AdDisplayer.Builder().SetOnAdShowResultCallback((isShowSuccess, isRewardSuccess, rewardID) =>
            {
                if (isShowSuccess && isRewardSuccess)
                {
                    PlayerInfoMgr.AddCoins(this.m_BonusNum);
                    m_BonusButton.gameObject.SetActive(false);
                    TMonoSingleton<DataAnalysisMgr>.S.CustomEvent("BonusWatch", null);
                    DataClassHandler<GameData>.data.AddTotalWatchADCount();
                }
            }).SetRewardID("Reward0").SetPlacementID("BonusReward").Show("BonusReward");
        }
        private void Update()
        {
            Skill003DurTimeCheckUI();
            ShooterCountCheckUI();
            FlySkillCheckUI();
            GroundCheckUI();
        }

        /// <summary>
        /// Hides the wheel tip and counts the tap before WheelPanel opens.
        /// </summary>
        private void OnClickWheel()
        {
            HideWheelTips();
            DataClassHandler<GameData>.data.AddWheelTapTimes();
            TMonoSingleton<AudioMgr>.S.PlaySound(SoundButton.defaultClickSound, false, null, -1);
            UIMgr.S.OpenTopPanel<UIID>(UIID.WheelPanel, null);
        }
        void OpenLevelMapPanel()
        {
            UIMgr.S.OpenTopPanel<UIID>(UIID.GroundLevelUpPanel, null);
        }
        void OnClickSkin()
        {
            UIMgr.S.OpenTopPanel<UIID>(UIID.GamingSkinPanel, null);
        }
    }
}
