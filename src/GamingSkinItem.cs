/*
 * Drives one row of the skin list. SetIndex binds the row to a skin table entry, and UpdateUI
 * redraws the level, profit multiplier and button states from the player's saved skin data.
 * Upgrades and locked unlocks go through a rewarded ad, and the ad's completion callback changes
 * the save data. While enabled, the row redraws whenever OnSkinLvlRefresh fires.
 */
using UnityEngine;
using UnityEngine.UI;
using Ixberex;

namespace SydaTia.Game
{
    public class GamingSkinItem : MonoBehaviour
    {
        public GameObject objBG;

        public GameObject objAdUp;

        public Text txtLvl;
        public Text txtName;
        public Text txtProfit;

        public Button btnUpgrade;
        public Button btnUse;
        public Button btnUnlock;

        public Image imgIcon;
        
        public Text txtBtnUpgrade;
        public Text txtBtnUse;
        public Text txtUpgrade;

        protected TDSkinItem m_Conf;

        /// <summary>
        /// Row position in the skin table. It is also the key into the saved skin data and the
        /// suffix of the ad show tag.
        /// </summary>
        protected int m_Index;

        void Start()
        {
            btnUpgrade.onClick.AddListener(OnClickUpgrade);
            btnUse.onClick.AddListener(OnClickUse);
            btnUnlock.onClick.AddListener(OnClickUnlock);
        }

        void OnEnable()
        {
            // Registered only while enabled, so hidden rows get no refreshes; OnDisable removes
            // the same handler.
            EventSystem.S.Register(EventID.OnSkinLvlRefresh, UpdateUI);
        }

        void OnDisable()
        {
            EventSystem.S.UnRegister(EventID.OnSkinLvlRefresh, UpdateUI);
        }

        public void SetIndex(int index)
        { 
            m_Index = index;
            m_Conf = TDSkinItemTable.GetData(m_Index);
            if (m_Conf != null)
            {
                txtName.text = m_Conf.name;
                // Background is shown on even rows only, giving stripes: rows 0, 2 and 4 get it.
                objBG.SetActive(m_Index % 2 == 0);
                imgIcon.sprite = GameplayMgr.S.MainLoader.FindSprite("SkinSpritesData", m_Conf.icon);
                // The key argument is ignored by UpdateUI; 0 just fills the event-handler
                // signature.
                UpdateUI(0);
            }
        }

        void UpdateUI(int key, params object[] args)
        {
            SkinLvlData data = PlayerInfoMgr.data.skinData.GetSkinLvlData(m_Index);
            // A skin with no save entry counts as level 0.
            int lvl = data == null ? 0 : data.lvl;
            txtLvl.text = string.Format("Lvl.{0}", lvl);
            // Each level adds 0.1 to BASE_SKIN_MULTY, printed with one decimal; level 3 adds 0.3.
            txtProfit.text = string.Format("x{0:0.0}", Define.BASE_SKIN_MULTY + 0.1f * lvl);
            CheckButtonState();
        }

        void OnClickUpgrade()
        {
            // If the Reward0 ad isn't ready, the click does nothing. The level only rises in the
            // ad callback.
            if (AdsMgr.S.GetAdInterface("Reward0").isAdReady)
            {
                AdDisplayer.Builder().SetOnAdShowResultCallback(OnAdFinishedEvent_AddLvl).SetForceShow(true).SetPlacementID("BonusReward").Show("SkinItemUpgrade_" + m_Index);
            }
        }

        void OnClickUse()
        {
            SkinLvlData data = PlayerInfoMgr.data.skinData.GetSkinLvlData(m_Index);
            // Locked or unknown skins can't be selected.
            if (data != null && data.unlock)
            {
                PlayerInfoMgr.data.skinData.SetUsingSkin(m_Index);
            }
        }

        void OnClickUnlock()
        {
            SkinLvlData data = PlayerInfoMgr.data.skinData.GetSkinLvlData(m_Index);
            if (data != null)
            {
                if (data.unlock)
                {
                    CheckButtonState();
                    PlayerInfoMgr.data.skinData.SetUsingSkin(m_Index);
                }
                else
                {
                    // A locked skin unlocks only through a rewarded ad; with no ready ad, nothing
                    // happens.
                    if (AdsMgr.S.GetAdInterface("Reward0").isAdReady)
                    {
                        AdDisplayer.Builder().SetOnAdShowResultCallback(OnAdFinishedEvent_Unlock).SetForceShow(true).SetPlacementID("BonusReward").Show("SkinItemUnlock_" + m_Index);
                    }
                }
            }
        }
        void OnAdFinishedEvent_Unlock(bool isShowSuccess, bool isRewardSuccess, string rewardID)
        {
            // Both the show and the reward must succeed. A skipped or failed ad grants nothing.
            if (isShowSuccess && isRewardSuccess)
            {
                PlayerInfoMgr.data.skinData.UnlockSkin(m_Index);
                PlayerInfoMgr.data.skinData.SetUsingSkin(m_Index);
            }
        }
        void OnAdFinishedEvent_AddLvl(bool isShowSuccess, bool isRewardSuccess, string rewardID)
        {
            if (isShowSuccess && isRewardSuccess)
            {
                PlayerInfoMgr.data.skinData.AddSkinLvl(m_Index);
            }
        }

        void CheckButtonState()
        {
            SkinLvlData data = PlayerInfoMgr.data.skinData.GetSkinLvlData(m_Index);
            if (data != null)
            {
                btnUse.gameObject.SetActive(data.unlock);
                // For the skin in use, the button reads InUse and is disabled.
                txtBtnUse.text = PlayerInfoMgr.data.skinData.usingId == m_Index ? "InUse" : "Use";
                btnUse.interactable = PlayerInfoMgr.data.skinData.usingId != m_Index;

                btnUnlock.gameObject.SetActive(!data.unlock);

                // At max level the upgrade button is disabled and its ad badge hidden, and
                // txtBtnUpgrade replaces the upgrade caption.
                bool isMax = data.lvl >= Define.SKIN_MAX_LVL;
                btnUpgrade.interactable = !isMax;
                objAdUp.SetActive(!isMax);
                txtBtnUpgrade.gameObject.SetActive(isMax);
                txtUpgrade.gameObject.SetActive(!isMax);
            }
        }
    }
}
