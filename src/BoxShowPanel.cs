/*
 * Shows the treasure-box reward popup and pays its coins. OnUIInit caches the box multiple for the
 * current GameCtrl.S.BoxValueIndex and builds a tween that lifts and grows the Spine box and its
 * light; when the tween ends the box idles, opens and displays the reward. The player then takes
 * either a plain claim, which may show an interstitial and advances the index, or a rewarded-ad
 * double claim, which resets it to 0. BtnIsClaimEnd lets only one claim pay; Coin2ADD then flies
 * coin icons, credits coins when the last one lands, and EndEvent closes the panel and restarts
 * play.
 */
using Ixberex;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using Spine.Unity;
using System.Collections.Generic;

namespace SydaTia.Game
{
    public class BoxShowPanel : AbstractPanel
    {
        #region UI面板

        [SerializeField]
        private Text m_RewardText;
        private string m_AnimStr;
        #endregion

        [SerializeField] private Button m_OpenBtn;
        [SerializeField] private SkeletonGraphic m_SpineGraphicAnimation;
        [SerializeField] private SkeletonAnimation m_SpineAnimation;
        [SerializeField] private GameObject BoxLight;
        [SerializeField] private GameObject m_GoldReward;
        [SerializeField] private Button m_ClaimBtn;
        [SerializeField] private Button m_CrossBtn;
        [SerializeField] private Button m_DoubleClaimBtn;
        [SerializeField] private OldMoatGames.AnimatedGifPlayer AnimGif;
        private ProcessFunction ShowCheck;
        private ProcessFunction EndCheck;
        private ProcessFunction ItemCheck;
        private ProcessFunction CoinCheck;
        [SerializeField] private GameObject m_Skill000UI;
        [SerializeField] private GameObject m_Skill001UI;
        [SerializeField] private GameObject m_Skill002UI;
        [SerializeField] private GameObject m_Skill003UI;
        [SerializeField] private Text m_CoinStreng;

        private bool IsEnd;
        private bool IsClosed;
        private GameObject TargetModel;

        [SerializeField]
        private List<GameObject> Coins;

        private int GiftCoin;
        private int BoxValueStrength;
        /// <summary>
        /// BtnIsClaimEnd is set by whichever claim pays; BtnIsDoubleClaimEnd only blocks repeat
        /// taps on the double-claim button.
        /// </summary>
        private bool BtnIsClaimEnd;
        private bool BtnIsDoubleClaimEnd;

        #region 生命周期

        protected override void OnUIInit()
        {
            base.OnUIInit();
            IsEnd = false;                               
            m_OpenBtn.interactable = false;
            m_AnimStr = "bx_jz";
            m_GoldReward.SetActive(false);            
            // Read once here, so later changes to BoxValueIndex by either claim leave this box's
            // text and payout unchanged.
            BoxValueStrength = TDBoxValueTable.GetData(GameCtrl.S.BoxValueIndex).multiple;
            m_CoinStreng.text = "ClaimX " + BoxValueStrength.ToString();

            // Starts the box at zero scale; the tween below grows it to full size.
            m_SpineGraphicAnimation.transform.localScale = Vector3.zero;
            m_SpineGraphicAnimation.transform.localPosition = new Vector3(0, 220, 0);

            ShowCheck = new ProcessFunction(0, 0, 1, 0.5f, (float lerp) =>
            {
                // Parabolic rise: y = -1243t² + 1373t gives 0 at t=0, about 376 at t=0.5, a peak
                // near 379 at t≈0.55, and 130 at t=1, where the box rests.
                float y = (-1243 * lerp * lerp + 1373 * lerp);
                BoxLight.transform.localScale = Vector3.Lerp(Vector3.one, Vector3.one * 10, lerp);
                m_SpineGraphicAnimation.transform.localPosition = new Vector3(0, y, -22);
                m_SpineGraphicAnimation.transform.localScale = Vector3.Lerp(Vector3.zero, Vector3.one, lerp);
            }, () =>
            {
                // Starts the idle loop; a ProcessFunction with 0.1f opens the box, and a nested
                // one with 1f switches to the looping bx_goon animation.
                PlayAni(0, "bx_idle", true);
                ProcessFunction task = new ProcessFunction(0.1f, () =>
                {
                    OpenBox();
                    ProcessFunction task2 = new ProcessFunction(1f, () =>
                    {
                        PlayAni(0, "bx_goon", true);
                    });
                });
                
            });
        }
        /// <summary>
        /// Listeners are added here and removed in OnDisable, so enabling the panel again does not
        /// stack duplicate handlers.
        /// </summary>
        private void OnEnable()
        {
            m_CrossBtn.onClick.AddListener(OnCrossPromotion);
            m_CrossBtn.gameObject.SetActive(true);
            AnimGif.Path = OldMoatGames.GifPath.StreamingAssetsPath;
            AnimGif.FileName = "/boat1.gif";
            AnimGif.Init();
            m_ClaimBtn.onClick.AddListener(OnClaimClick);
            m_DoubleClaimBtn.onClick.AddListener(OnDoubleClaimBtn);

        }
        private void OnDisable() 
        {
            m_CrossBtn.onClick.RemoveListener(OnCrossPromotion);
            m_ClaimBtn.onClick.RemoveListener(OnClaimClick);
            m_DoubleClaimBtn.onClick.RemoveListener(OnDoubleClaimBtn);
        }

        private void OnDoubleClaimBtn()
        {
            // Readiness is checked before the claim guards, so the not-ready message can appear
            // even after a claim.
            if (!TSingleton<AdsMgr>.S.GetAdInterface("Reward0").isAdReady)
            {
                TSingleton<FloatMessage>.S.ShowMsg("Ads is Not Ready.");
                return;
            }
            // BtnIsDoubleClaimEnd is not cleared when the ad fails or gives no reward, so a later
            // tap on this button returns here.
            if (BtnIsDoubleClaimEnd || BtnIsClaimEnd) { return; }
            BtnIsDoubleClaimEnd = true;

            AdDisplayer.Builder()
                .SetOnAdShowResultCallback((bool isShowSuccess, bool isRewardSuccess, string rewardID) =>
                {
                    if (isShowSuccess && isRewardSuccess && !BtnIsClaimEnd)
                    {
                        // Only a shown and rewarded view pays out, and it ends the plain claim too.
                        // Value 2 doubles the coin grant.
                        BtnIsClaimEnd = true;
                        // Resets the box-value cycle; the text below still uses the cached
                        // BoxValueStrength, so with base 40 and multiple 3 it shows 3000 while
                        // Coin2ADD(2) credits 6000.
                        GameCtrl.S.BoxValueIndex = 0;
                        DataClassHandler<GameData>.data.AddTotalWatchADCount();
                        m_RewardText.text = "+ " + StringHelper.FormatBigMoney(GameCtrl.S.GetBaseCoin() * Define.BOX_COIN_RATE * BoxValueStrength);
                        Coin2ADD(2);
                    }
                }).SetRewardID("Reward0").SetPlacementID("BonusReward").Show("BoxGoldReward");
        }
        private void OnCrossPromotion()
        {
            TMonoSingleton<DataAnalysisMgr>.S.CustomEvent("CrossPromote", null);
            TSingleton<SocialMgr>.S.OpenMarketDownloadPage("com.example.crossapp");
        }

        private void OnClaimClick()
        {
            if (!BtnIsClaimEnd)
            {
                // Counted on the first plain claim whether or not an interstitial is shown.
                DataClassHandler<GameData>.data.AddAdsCount();
                if (!TSingleton<AdsMgr>.S.isNoAdsMode && TSingleton<AdsMgr>.S.GetAdInterface("Inter0").isAdReady)
                {
                    // The null callback means the payout below does not wait for the ad's result.
                    AdDisplayer.Builder()
                       .SetOnAdShowResultCallback(null)
                       .SetRewardID("Inter0")
                       .SetPlacementID(AdDefine.AD_PLACEMENT_MAIN_INTER).Show("ShowInter");
                }           
                // Advances the cycle for the next box and wraps at SKIN_MAX_LVL, so index 9
                // becomes 10 and then 0.
                GameCtrl.S.BoxValueIndex++;
                if (GameCtrl.S.BoxValueIndex >= Define.SKIN_MAX_LVL)
                {
                    GameCtrl.S.BoxValueIndex = 0;
                }
                BtnIsClaimEnd = true;
                Coin2ADD(1);
            }
        }
        /// <summary>
        /// Coin2ADD runs its coin flight only once TargetModel is Coins[0], which this sets.
        /// </summary>
        private void OpenBox()
        {
            m_GoldReward.SetActive(true);
            m_SpineGraphicAnimation.AnimationState.SetAnimation(0, "bx_open", false);
            IsEnd = true;
            TargetModel = Coins[0];
            m_RewardText.text = "+ " + StringHelper.FormatBigMoney(GameCtrl.S.GetBaseCoin() * Define.BOX_COIN_RATE * BoxValueStrength);
        }
        /// <summary>
        /// Per-frame ProcessFunction: every 10th frame launches one coin, Coins[3] down to Coins[0]
        /// at frames 10, 20, 30 and 40, each from a random spot toward (-107, 534); on the frame
        /// after Count reaches 0 the updates stop. The value argument is the claim factor, 1 or 2.
        /// </summary>
        private void Coin2ADD(int value)
        {
            if (TargetModel == Coins[0])
            {
                int Frame = 0;
                int Count = 4;
                CoinCheck = new ProcessFunction(() =>
                {
                    Frame++;
                    if (Count <= 0)
                    {
                        CoinCheck.StopKeepUpdate();
                    }
                    if (Frame % 10 == 0)
                    {
                        if (Count > 0)
                        {
                            Count--;
                            GameObject Go = Coins[Count];
                            Vector3 S = new Vector3(Random.Range(-80f, 80f), Random.Range(240f, 308f), 0);
                            Go.GetComponent<RectTransform>().localPosition = S;
                            Go.SetActive(true);
                            float time = Random.Range(0.7f, 1.1f);
                            ProcessFunction task = new ProcessFunction(0, 0, 1, 0.25f, (float lerp) =>
                                {
                                    Go.GetComponent<RectTransform>().localPosition = Vector3.Lerp(S, new Vector3(-107, 534, 0), lerp);
                                }, () =>
                                {
                                    Go.SetActive(false);
                                    // Coins launched earlier can finish after Count reaches 0, so
                                    // the index check pays only when Coins[0], the last launched,
                                    // lands; the grant is base × 25 × value × multiple, e.g. 40 ×
                                    // 25 × 2 × 3 = 6000.
                                    if (Count == 0 && Coins.IndexOf(Go) == 0)
                                    {
                                        PlayerInfoMgr.AddCoins(GameCtrl.S.GetBaseCoin() * Define.BOX_COIN_RATE * value * BoxValueStrength);
                                        m_RewardText.text = string.Empty;
                                        EndEvent();
                                    }
                                });
                        }
                    }
                }, 0);
            }
        }

        /// <summary>
        /// Closes the panel before counting the mission and regrowing grass; the mower restarts
        /// only when no skill is running and Skill1 and Skill2 are both 0, and GameCtrl updates are
        /// re-enabled last.
        /// </summary>
        private void EndEvent()
        {
            this.CloseSelfPanel();
            PlayerInfoMgr.AddMissionNumber();
            GameCtrl.S.CreatGrass(true);
            if (GameCtrl.S.LawnMower != null)
            {
                if (!GameCtrl.S.SkillExcute && GameCtrl.S.Skill1 == 0 && GameCtrl.S.Skill2 == 0)
                {
                    GameCtrl.S.LawnMower.Init();
                    GameCtrl.S.LawnMower.Start();
                }
            }
            GameCtrl.S.IsCanUpdate = true;
        }

        protected override void OnOpen()
        {
            base.OnOpen();
            // Plays the bx_jz animation once and opens the mask panel as a dependent of this one.
            PlayAni(0, "bx_jz", false);
            OpenDependPanel<EngineUI>(EngineUI.MaskPanel);
        }
        protected override void OnClose()
        {
            base.OnClose();           
        }

        private void PlayAni(int index, string name, bool loop)
        {
            m_SpineGraphicAnimation.AnimationState.SetAnimation(index, name, loop);
        }

        protected override void OnPanelOpen(params object[] args)
        {
            // The arguments are not used; the check only returns early.
            if (args.Length <= 0)
            {
                return;
            }
        }
        #endregion
    }
}
