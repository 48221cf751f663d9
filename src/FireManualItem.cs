using Ixberex;
using UnityEngine;
using UnityEngine.UI;

namespace SydaTia.Game
{
    /// <summary>
    /// Upgrade row of the tap fire power, laid out like GrassValueItem but driven by
    /// FireManualData and the ManualStrength table. The first level bought unlocks it.
    /// </summary>
    public class FireManualItem : MonoBehaviour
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

        private FireManualData Data
        {
            get { return DataClassHandler<GameData>.data.fireManualData; }
        }

        private TDManualStrength CurRow
        {
            get { return TDManualStrengthTable.GetData(Data.FireManLv); }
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
        /// SetUnlock acts only once, so the unlock event goes out with the first level bought. More
        /// power answers the tip that a tap was too weak, so the tip is hidden.
        /// </summary>
        void AddLv()
        {
            Data.AddFireManLv();
            Data.SetUnlock();
            NewGamingPanel panel = TMonoSingleton<UIMgr>.S.FindPanel<UIID>(UIID.GamingPanel) as NewGamingPanel;
            if (panel != null)
            {
                panel.HideTapPowerTips();
            }
        }

        void UpdateUI()
        {
            int lv = Data.FireManLv;
            LvText.text = "Lv:" + lv;
            DesText.text = "Tap Power:" + TDManualStrengthTable.GetData(lv).dsc;
            m_UpgradeCost.text = StringHelper.FormatBigMoney(new BigInteger(TDManualStrengthTable.GetData(lv).cost));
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
            .Show("OnFireManAddLv");
        }

        void ChangeBntUI()
        {
            m_cost = new BigInteger(CurRow.cost);
            if (m_cost > PlayerInfoMgr.playerCoins)
            {
                // No ad is offered before tap fire power is unlocked.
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
            if (Data.FireManLv >= 299)
            {
                LvText.text = "Lv:300";
                DesText.text = "Tap Power: Max";
                m_FreeAdReward.gameObject.SetActive(false);
                UpgradeBtn.interactable = false;
                return true;
            }
            return false;
        }
    }
}
