/*
 * Drives one upgrade row for the grass value level: it shows the level, description and cost from
 * TDValueTable, spends coins to raise the level, and offers a rewarded ad as a free level when
 * coins fall short. InitUI fills the row, and after that button clicks and the coin and
 * ground-level events keep it current. Each change path re-reads the cost for the current level,
 * then calls UpdateUI, ChangeBntUI and OnIsGround in that order. OnIsMaxLv guards the clicks, the
 * ad reward and the coin event, and stops them at the level cap.
 */
using Ixberex;
using UnityEngine;
using UnityEngine.UI;

namespace SydaTia.Game
{
    public class GrassValueItem : MonoBehaviour
    {
        public Text LvText;
        public Text DesText;
        public Text m_UpgradeCost;
        public Button UpgradeBtn;
        public Button m_FreeAdReward;
        public Image m_GroundImg;
        /// <summary>
        /// Cost of the next level, re-read from the table before each comparison rather than kept
        /// across calls.
        /// </summary>
        private BigInteger m_cost;
        private void Start()
        {
            UpgradeBtn.onClick.AddListener(OnGrassAddLv);
            m_FreeAdReward.onClick.AddListener(ShowFreeAD);
        }

        private void OnEnable()
        {
            // Registered while enabled and removed in OnDisable, so a hidden row ignores coin and
            // ground-level events.
            TSingleton<EventSystem>.S.Register<EventID>(EventID.OnCoinsAdd, OnCoinAddUpdateBtnUI);
            TSingleton<EventSystem>.S.Register<EventID>(EventID.OnAddGroundLv, OnOnAddGroundLv);
        }

        private void OnDisable()
        {
            TSingleton<EventSystem>.S.UnRegister<EventID>(EventID.OnCoinsAdd, OnCoinAddUpdateBtnUI);
            TSingleton<EventSystem>.S.UnRegister<EventID>(EventID.OnAddGroundLv, OnOnAddGroundLv);
        }
        /// <summary>
        /// Does not check the cap itself; the first click or coin event does.
        /// </summary>
        public void InitUI()
        {
            m_cost = new BigInteger(TDValueTable.GetData(DataClassHandler<GameData>.data.grassvalueData.GrassValueLv).cost);
            UpdateUI();
            ChangeBntUI();
            OnIsGround();
        }

        void OnCoinAddUpdateBtnUI(int key, params object[] param)
        {
            if (OnIsMaxLv())
            {
                return;
            }
            m_cost = new BigInteger(TDValueTable.GetData(DataClassHandler<GameData>.data.grassvalueData.GrassValueLv).cost);
            if (m_cost <= PlayerInfoMgr.playerCoins)
            {
                UpgradeBtn.interactable = true;
                m_FreeAdReward.gameObject.SetActive(false);
            }
            else
            {
                // Leaves a row that is already disabled or already showing the ad alone, so each
                // coin change does not reroll the random ad choice in ChangeBntUI; only a row that
                // was affordable and no longer is goes through it.
                if (!UpgradeBtn.interactable || m_FreeAdReward.gameObject.activeSelf)
                {
                    return;
                }
                ChangeBntUI();
            }
        }
        void OnGrassAddLv()
        {
            if (OnIsMaxLv())
            {
                return;
            }

            m_cost = new BigInteger(TDValueTable.GetData(DataClassHandler<GameData>.data.grassvalueData.GrassValueLv).cost);
            // With too few coins nothing is spent, but the row still refreshes below, which can
            // disable the button or offer the ad.
            if (m_cost <= PlayerInfoMgr.playerCoins)
            {
                // Coins go down before the level goes up; AddCoins takes the negated cost.
                PlayerInfoMgr.AddCoins(-m_cost);
                DataClassHandler<GameData>.data.grassvalueData.AddGrassValueLv();
            }
         
            UpdateUI();
            ChangeBntUI();
            OnIsGround();
        }
        void UpdateUI()
        {
            int lv = DataClassHandler<GameData>.data.grassvalueData.GrassValueLv;
            LvText.text = "Lv:" + lv;
            DesText.text = "Grass Value:" + TDValueTable.GetData(lv).dsc;           
            m_UpgradeCost.text = StringHelper.FormatBigMoney(new BigInteger(TDValueTable.GetData(lv).cost));
        }

        void ShowFreeAD()
        {
            // Blocks repeat clicks while the ad runs; every callback outcome except the cap case
            // turns it back on.
            m_FreeAdReward.interactable = false;
            AdDisplayer.Builder()
            .SetOnAdShowResultCallback((bool isShowSuccess, bool isRewardSuccess, string rewardID) =>
            {
                if (isShowSuccess && isRewardSuccess)
                {
                    // At the cap the button stays non-interactable, but OnIsMaxLv has already
                    // hidden it.
                    if (OnIsMaxLv())
                    {
                        return;
                    }
                    m_FreeAdReward.interactable = true;
                    DataClassHandler<GameData>.data.grassvalueData.AddGrassValueLv();
                    UpdateUI();
                    ChangeBntUI();
                    OnIsGround();
                    // Counted only when the ad both shows and grants the reward.
                    DataClassHandler<GameData>.data.AddWatchCont();
                }
                else { m_FreeAdReward.interactable = true; }
            })
            .SetRewardID("Reward0")
            .SetPlacementID("AttributReward")
            .Show("OnGrassAddLv");
        }

        void ChangeBntUI()
        {
            {
                m_cost = new BigInteger(TDValueTable.GetData(DataClassHandler<GameData>.data.grassvalueData.GrassValueLv).cost);
                if (m_cost > PlayerInfoMgr.playerCoins)
                {
                    // Without automatic fire unlocked the ad offer never appears.
                    if (!DataClassHandler<GameData>.data.fireAutomaticData.IsUnlock)
                    {
                        m_FreeAdReward.gameObject.SetActive(false);
                        UpgradeBtn.interactable = false;
                        return;
                    }
                    // Range(0, 2) yields 0 or 1, so a short player sees the offer about half the
                    // time when the Reward0 ad is ready; e.g. cost 500, coins 300, rdm 0 and ad
                    // ready shows the ad button and leaves UpgradeBtn as it was.
                    int rdm = UnityEngine.Random.Range(0, 2);
                    if (rdm == 0 && TSingleton<AdsMgr>.S.GetAdInterface("Reward0").isAdReady)
                    {
                        m_FreeAdReward.gameObject.SetActive(true);
                    }
                    else
                    {
                        m_FreeAdReward.gameObject.SetActive(false);
                        UpgradeBtn.interactable = false;
                    }
                }
                else
                {
                    UpgradeBtn.interactable = true;
                    m_FreeAdReward.gameObject.SetActive(false);
                }
            }
        }
        void OnOnAddGroundLv(int key, params object[] param)
        {
            // param[0] carries the new ground level as an int.
            if (param == null || param.Length <= 0)
            {
                return;
            }
            // Only hides the image; showing it again is left to OnIsGround.
            if (!m_GroundImg.gameObject.activeSelf)
            {
                return;
            }
            // Example: a table row with ground 5 hides the image once the ground level reaches 5.
            if ((int)param[0] >= TDValueTable.GetData(DataClassHandler<GameData>.data.grassvalueData.GrassValueLv).ground)
            {
                m_GroundImg.gameObject.SetActive(false);
            }
        }

        void OnIsGround()
        {
            // Shows the image when the ground level is below what the current grass level needs;
            // it never hides it, so a shown image stays until the ground event clears it.
            int lv = DataClassHandler<GameData>.data.GetGroundLv();
            if (lv < TDValueTable.GetData(DataClassHandler<GameData>.data.grassvalueData.GrassValueLv).ground)
            {
                m_GroundImg.gameObject.SetActive(true);
            }
        }
        bool OnIsMaxLv()
        {
            // Level 300 is the cap, and the label shows "Lv:300". This returns
            // true and disables both buttons, so callers must return at once and not overwrite the
            // labels through UpdateUI.
            if (DataClassHandler<GameData>.data.grassvalueData.GrassValueLv >= 300)
            {
                LvText.text = "Lv:300";
                DesText.text = "Grass Value: Max";
                m_FreeAdReward.gameObject.SetActive(false);
                UpgradeBtn.interactable = false;
                return true;
            }
            return false;

        }
    }
}
