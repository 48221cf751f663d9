/*
 * Runs one upgrade row for a fire level. The subclass supplies the level, unlock flag, label, ad
 * tag, table lookups and level gain, and this class handles buying, the free-ad offer and the
 * floor lock. InitUI fills the row first; button clicks and the coin and floor events keep it
 * current while the row is enabled. Every change of level runs the same three steps: refresh the
 * texts, choose between the button and the ad, then show the floor lock if the current floor is
 * below the one the level needs.
 */
using Ixberex;
using UnityEngine;
using UnityEngine.UI;

namespace SydaTia.Game
{
    /// <summary>
    /// Upgrade row of a fire level, laid out like GrassValueItem; FireAutomaticItem and
    /// FireManualItem say which level, table and label it drives.
    /// </summary>
    public abstract class FireUpgradeItem : MonoBehaviour
    {
        public Text LvText;
        public Text DesText;
        public Text m_UpgradeCost;
        public Button UpgradeBtn;
        public Button m_FreeAdReward;
        public Image m_GroundImg;
        /// <summary>
        /// The last cost parsed from the table; each handler parses it again from the current level
        /// before using it.
        /// </summary>
        private BigInteger m_cost;
        private void Start()
        {
            UpgradeBtn.onClick.AddListener(OnFireAddLv);
            m_FreeAdReward.onClick.AddListener(ShowFreeAD);
        }

        private void OnEnable()
        {
            // Registered here and removed in OnDisable, so a hidden row ignores coin and floor
            // events and leaves no handlers behind.
            TSingleton<EventSystem>.S.Register<EventID>(EventID.OnCoinsAdd, OnCoinAddUpdateBtnUI);
            TSingleton<EventSystem>.S.Register<EventID>(EventID.OnAddGroundLv, OnOnAddGroundLv);
        }

        private void OnDisable()
        {
            TSingleton<EventSystem>.S.UnRegister<EventID>(EventID.OnCoinsAdd, OnCoinAddUpdateBtnUI);
            TSingleton<EventSystem>.S.UnRegister<EventID>(EventID.OnAddGroundLv, OnOnAddGroundLv);
        }

        public void InitUI()
        {
            UpdateUI();
            ChangeBntUI();
            OnIsGround();
        }

        protected abstract int Lv { get; }

        protected abstract bool IsUnlock { get; }

        /// <summary>
        /// The row name shown before the level's description.
        /// </summary>
        protected abstract string Label { get; }

        /// <summary>
        /// The tag of the free-ad offer.
        /// </summary>
        protected abstract string AdTag { get; }

        protected abstract string CostOf(int lv);

        protected abstract string DscOf(int lv);

        protected abstract int GroundOf(int lv);

        /// <summary>
        /// Adds one level and unlocks the fire; SetUnlock acts only once, so the unlock event goes
        /// out with the first level bought.
        /// </summary>
        protected abstract void AddLv();

        void OnCoinAddUpdateBtnUI(int key, params object[] param)
        {
            if (OnIsMaxLv())
            {
                return;
            }
            m_cost = new BigInteger(CostOf(Lv));
            // Once the coins cover the cost, the button turns on and any ad offer goes away.
            if (m_cost <= PlayerInfoMgr.playerCoins)
            {
                UpgradeBtn.interactable = true;
                m_FreeAdReward.gameObject.SetActive(false);
            }
            else
            {
                // Leaves a disabled button or a showing ad offer as it is, so the ad choice is not
                // rolled again on every coin change.
                if (!UpgradeBtn.interactable || m_FreeAdReward.gameObject.activeSelf)
                {
                    return;
                }
                ChangeBntUI();
            }
        }

        void OnFireAddLv()
        {
            if (OnIsMaxLv())
            {
                return;
            }
            m_cost = new BigInteger(CostOf(Lv));
            // A click with too few coins buys nothing but still refreshes the row, which rolls the
            // button or ad choice again.
            if (m_cost <= PlayerInfoMgr.playerCoins)
            {
                // Coins are taken before the level rises, so the price paid is the one for the
                // level being left.
                PlayerInfoMgr.AddCoins(-m_cost);
                AddLv();
            }
            UpdateUI();
            ChangeBntUI();
            OnIsGround();
        }

        void UpdateUI()
        {
            int lv = Lv;
            LvText.text = "Lv:" + lv;
            DesText.text = Label + ":" + DscOf(lv);
            m_UpgradeCost.text = StringHelper.FormatBigMoney(new BigInteger(CostOf(lv)));
        }

        void ShowFreeAD()
        {
            // The ad button stays off while the ad runs. It turns back on after a failed ad or a
            // granted reward below the top level, but stays off when the reward arrives at the
            // top.
            m_FreeAdReward.interactable = false;
            AdDisplayer.Builder()
            .SetOnAdShowResultCallback((bool isShowSuccess, bool isRewardSuccess, string rewardID) =>
            {
                if (isShowSuccess && isRewardSuccess)
                {
                    if (OnIsMaxLv())
                    {
                        return;
                    }
                    m_FreeAdReward.interactable = true;
                    AddLv();
                    UpdateUI();
                    ChangeBntUI();
                    OnIsGround();
                    // A granted reward also counts one more ad watched in the save.
                    DataClassHandler<GameData>.data.AddWatchCont();
                }
                else { m_FreeAdReward.interactable = true; }
            })
            .SetRewardID("Reward0")
            .SetPlacementID("AttributReward")
            .Show(AdTag);
        }

        void ChangeBntUI()
        {
            m_cost = new BigInteger(CostOf(Lv));
            if (m_cost > PlayerInfoMgr.playerCoins)
            {
                // No ad is offered before the fire is unlocked.
                if (!IsUnlock)
                {
                    m_FreeAdReward.gameObject.SetActive(false);
                    UpgradeBtn.interactable = false;
                    return;
                }
                // With coins short and the fire unlocked, a coin flip decides. A 0 with a Reward0
                // ad ready shows the ad offer and leaves the upgrade button as it was; otherwise
                // the ad is hidden and the button disabled.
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

        void OnOnAddGroundLv(int key, params object[] param)
        {
            if (param == null || param.Length <= 0)
            {
                return;
            }
            if (!m_GroundImg.gameObject.activeSelf)
            {
                return;
            }
            // param[0] is the new floor level; once it reaches the floor this level needs, the
            // lock hides. OnIsGround only ever shows the lock, so it is hidden only here.
            if ((int)param[0] >= GroundOf(Lv))
            {
                m_GroundImg.gameObject.SetActive(false);
            }
        }

        void OnIsGround()
        {
            if (DataClassHandler<GameData>.data.GetGroundLv() < GroundOf(Lv))
            {
                m_GroundImg.gameObject.SetActive(true);
            }
        }

        bool OnIsMaxLv()
        {
            // Level 299 and above show as Lv:300 and Max with both buttons off. The coin handler,
            // the upgrade click and the ad reward all stop here without buying.
            if (Lv >= 299)
            {
                LvText.text = "Lv:300";
                DesText.text = Label + ": Max";
                m_FreeAdReward.gameObject.SetActive(false);
                UpgradeBtn.interactable = false;
                return true;
            }
            return false;
        }
    }
}
