using Ixberex;
using UnityEngine;
using UnityEngine.UI;

namespace SydaTia.Game
{
    /// <summary>
    /// Upgrade row of the automatic fire, laid out like GrassValueItem but driven by
    /// FireAutomaticData and the AutoStrength table. The first level bought unlocks automatic fire.
    /// </summary>
    public class FireAutomaticItem : MonoBehaviour
    {
        public Text LvText;
        public Text DesText;
        public Text m_UpgradeCost;
        public Button UpgradeBtn;
        public Button m_FreeAdReward;
        public Image m_GroundImg;
        private BigInteger m_cost;
        private void Start()
        {
            UpgradeBtn.onClick.AddListener(OnFireAddLv);
            m_FreeAdReward.onClick.AddListener(ShowFreeAD);
        }

        private void OnEnable()
        {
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

        private FireAutomaticData Data
        {
            get { return DataClassHandler<GameData>.data.fireAutomaticData; }
        }

        private TDAutoStrength CurRow
        {
            get { return TDAutoStrengthTable.GetData(Data.FireAutoLv); }
        }

        void OnCoinAddUpdateBtnUI(int key, params object[] param)
        {
            if (OnIsMaxLv())
            {
                return;
            }
            m_cost = new BigInteger(CurRow.cost);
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
            m_cost = new BigInteger(CurRow.cost);
            if (m_cost <= PlayerInfoMgr.playerCoins)
            {
                PlayerInfoMgr.AddCoins(-m_cost);
                AddLv();
            }
            UpdateUI();
            ChangeBntUI();
            OnIsGround();
        }

        /// <summary>
        /// SetUnlock acts only once, so the unlock event goes out with the first level bought.
        /// </summary>
        void AddLv()
        {
            Data.AddFireAutoLv();
            Data.SetUnlock();
        }

        void UpdateUI()
        {
            int lv = Data.FireAutoLv;
            LvText.text = "Lv:" + lv;
            DesText.text = "Auto Fire:" + TDAutoStrengthTable.GetData(lv).dsc;
            m_UpgradeCost.text = StringHelper.FormatBigMoney(new BigInteger(TDAutoStrengthTable.GetData(lv).cost));
        }

        void ShowFreeAD()
        {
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
                    DataClassHandler<GameData>.data.AddWatchCont();
                }
                else { m_FreeAdReward.interactable = true; }
            })
            .SetRewardID("Reward0")
            .SetPlacementID("AttributReward")
            .Show("OnFireAutoAddLv");
        }

        void ChangeBntUI()
        {
            m_cost = new BigInteger(CurRow.cost);
            if (m_cost > PlayerInfoMgr.playerCoins)
            {
                // No ad is offered before automatic fire is unlocked.
                if (!Data.IsUnlock)
                {
                    m_FreeAdReward.gameObject.SetActive(false);
                    UpgradeBtn.interactable = false;
                    return;
                }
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
            if ((int)param[0] >= CurRow.ground)
            {
                m_GroundImg.gameObject.SetActive(false);
            }
        }

        void OnIsGround()
        {
            if (DataClassHandler<GameData>.data.GetGroundLv() < CurRow.ground)
            {
                m_GroundImg.gameObject.SetActive(true);
            }
        }

        bool OnIsMaxLv()
        {
            if (Data.FireAutoLv >= 299)
            {
                LvText.text = "Lv:300";
                DesText.text = "Auto Fire: Max";
                m_FreeAdReward.gameObject.SetActive(false);
                UpgradeBtn.interactable = false;
                return true;
            }
            return false;
        }
    }
}
