/*
 * Shows one weapon's row in a weapon list and chooses which of its buttons is visible from its
 * lock state and whether it is equipped. BtnList holds the alternatives. HideOtherBtn shows the
 * button at a given index and hides the rest, or hides them all for a negative index.
 * InitWeaponData sets the starting state: an unlocked weapon shows index 1, or index 0 when
 * equipped, while a locked weapon is unlocked either by the total ads watched (type 1) or by
 * purchase (type 2). Events for weapon selection, unlocking and ad count keep the row current, and
 * Update switches it back to index 1 once another weapon is equipped.
 */
using Ixberex;
using UnityEngine;
using UnityEngine.UI;
namespace SydaTia.Game
{
    public class WeaponItemBtn : MonoBehaviour
    {
        public Button m_UsingBtn;
        public Button m_UseBtn;
        public Button m_LvBtn;
        public Button m_ADnumBtn;
        /// <summary>
        /// Index 0 is shown for the equipped weapon and index 1 for an unlocked weapon that is not
        /// equipped; every HideOtherBtn call depends on this order.
        /// </summary>
        public Button[] BtnList;
        public Image IconUnlock;
        public Text m_ADNumText;

        //直接购买
        public Button m_BuyBtn;
        private TDPurchase m_Data;

        private int m_id;
        private bool m_isUsing = false;
        private void OnEnable()
        {
            TSingleton<EventSystem>.S.Register<EventID>(EventID.WeaponOnlocl, OnWeaponOnlock);
            TSingleton<EventSystem>.S.Register<EventID>(EventID.ShowWeaponId, OnShowWeaponId);
            TSingleton<EventSystem>.S.Register<EventID>(EventID.AddWatchADCount, OnAddWatchADCount);
            // The listener is added on enable and removed on disable, so re-enabling the row does
            // not stack duplicate calls.
            m_UseBtn.onClick.AddListener(UseWeapon);
        }
        private void OnDisable()
        {
            TSingleton<EventSystem>.S.UnRegister<EventID>(EventID.WeaponOnlocl, OnWeaponOnlock);
            TSingleton<EventSystem>.S.UnRegister<EventID>(EventID.ShowWeaponId, OnShowWeaponId);
            TSingleton<EventSystem>.S.UnRegister<EventID>(EventID.AddWatchADCount, OnAddWatchADCount);
            m_UseBtn.onClick.RemoveListener(UseWeapon);
        }
        public void InitWeaponData(int id)
        {
            m_id = id;
            var weaponData = DataClassHandler<GameData>.data.GetWeaponDataList()[id];
            if (weaponData.GetIsOnlock()!=0)
            {
                // Index 1 is shown first, then replaced by index 0 if this is the current weapon.
                HideOtherBtn(1);
                IconUnlock.gameObject.SetActive(false);
                if (DataClassHandler<GameData>.data.GetWeaponId()==id)
                {
                    HideOtherBtn(0);
                }
            }
            else
            {
                int type = TDWeaponTable.GetData(id).type;
                if (type == 1)
                {
                    // For type 1 all buttons are hidden, the lock icon is shown, and the text
                    // shows progress as watched/needed.
                    HideOtherBtn(-1);
                    IconUnlock.gameObject.SetActive(true);
                    var currentADNum = DataClassHandler<GameData>.data.GetTotalWatchADCount();
                    var needADNum = TDWeaponTable.GetData(id).aDNum;
                    m_ADNumText.text = currentADNum + "/" + needADNum;
                }
                else if(type == 2)
                {
                    // For type 2 the same text field shows the store price instead, and the buy
                    // button is wired to start the purchase.
                    m_Data = TDPurchaseTable.GetData(GetKeyInPurchaseData());
                    m_ADNumText.text = TSingleton<PurchaseModule>.S.GetPriceText(m_Data);

                    m_BuyBtn.onClick.AddListener(OnClickBuy);
                }
            }

        }

        void OnClickBuy()
        {

            if (m_Data == null)
                return;

            TMonoSingleton<PurchaseMgr>.S.DoPurchase(m_Data);

            Log.e(m_Data.id);
            
        }
        private string GetKeyInPurchaseData()
        {
            // The purchase key is the weapon id minus 6 with a "p" prefix; for example, weapon 7
            // gives "p1".
            return "p" + (m_id - 6);
        }
        private void UseWeapon()
        {
            // Only this row's equipped button is shown here, and the other rows revert through
            // their own Update.
            HideOtherBtn(0);
            DataClassHandler<GameData>.data.SetWeaponId(m_id);
        }
        private void Update()
        {
            // Runs every frame, so an unlocked row that is not equipped always falls back to
            // showing index 1.
            if (DataClassHandler<GameData>.data.GetWeaponId() != m_id && DataClassHandler<GameData>.data.GetWeaponDataList()[m_id].GetIsOnlock()!=0)
            {
                HideOtherBtn(1);
            }
        }

        private void OnAddWatchADCount(int key, object[] param)
        {
            if (DataClassHandler<GameData>.data.GetWeaponDataList()[m_id].GetIsOnlock() == 0 && TDWeaponTable.GetData(m_id).type == 1)
            {
                HideOtherBtn(-1);
                var currentADNum = DataClassHandler<GameData>.data.GetTotalWatchADCount();
                var needADNume = TDWeaponTable.GetData(m_id).aDNum;
                m_ADNumText.text = currentADNum + "/" + needADNume;
                // The weapon unlocks once the watched count reaches the required number; for
                // example, 5/5 unlocks it. After that, Update shows index 1 on the next frame.
                if (currentADNum >= needADNume)
                {
                    DataClassHandler<GameData>.data.GetWeaponDataList()[m_id].SetIsOnlock();
                    TMonoSingleton<DataAnalysisMgr>.S.CustomEvent("WeaponUnlock", m_id.ToString());
                }
            }
        }
        private void OnShowWeaponId(int key, object[] param)
        {
            if (param.Length <= 0)
            {
                return;
            }
            // The first parameter is the weapon id. The matching row shows its equipped button,
            // other unlocked rows show index 1, and locked rows are left unchanged.
            if ((int)param[0] == m_id)
            {
                HideOtherBtn(0);
            }
            else
            {
                if (DataClassHandler<GameData>.data.GetWeaponDataList()[m_id].GetIsOnlock()!=0)
                {
                    HideOtherBtn(1);
                }
            }
        }
        private void OnWeaponOnlock(int key,object[] param)
        {
            if (param.Length <= 0)
            {
                return;
            }
            if ((int)param[0]==m_id)
            {
                IconUnlock.gameObject.SetActive(false);
            }
        }
        private void HideOtherBtn(int id)
        {
            if (id<0)
            {
                for (int i = 0; i < BtnList.Length; i++)
                {
                    BtnList[i].gameObject.SetActive(false);
                }
                return;
            }
            for (int i = 0; i < BtnList.Length; i++)
            {
                if (i==id)
                {
                    BtnList[i].gameObject.SetActive(true);
                }
                else
                {
                    BtnList[i].gameObject.SetActive(false);
                }
            }
        }
    }
}
