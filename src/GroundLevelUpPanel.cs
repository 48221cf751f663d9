/*
 * Shows a panel that offers to raise the ground level by one, setting the current and next levels'
 * table rows side by side. OnUIInit reads the level from GameData and loads both rows' sprite
 * names and multiplier text. While the level is at most 11, it also reads the next row's unlock
 * cost, colours the cost button by whether the player's coins cover it, and wires both buttons. A
 * click on the cost button runs UnlockNextGround, which checks the coins again, spends the cost,
 * raises the level and tells GameCtrl to switch to the new floor.
 */
using Ixberex;
using UnityEngine;
using UnityEngine.UI;
namespace SydaTia.Game
{
    public class GroundLevelUpPanel : AbstractPanel
    {
        [SerializeField]
        private Button m_NotNowgBtn;
        [SerializeField]
        private Button m_CostBtn;
        [SerializeField]
        private Text m_Text;
        private int CurGroundLv;
        private BigInteger NeedCost;
        [SerializeField]
        private Image m_NextFloorUI;
        [SerializeField]
        private Image m_CurFloorUI;
        [SerializeField]
        private Image m_TopFloorUI;

        [SerializeField]
        private Text m_NextValueText;
        [SerializeField]
        private Text m_CurValueText;
        private string NextString;
        private string CurString;
        protected override void OnUIInit()
        {
            base.OnUIInit();
            // The next and current rows are both keyed off the same level read, and the top and
            // next floor images both take the next row's sprite.
            NextString = TDGroundTable.GetData(DataClassHandler<GameData>.data.GetGroundLv() + 1).uI;
            CurString = TDGroundTable.GetData(DataClassHandler<GameData>.data.GetGroundLv()).uI;
            m_TopFloorUI.sprite = FindSprite(NextString);
            m_NextFloorUI.sprite = FindSprite(NextString);
            m_CurFloorUI.sprite = FindSprite(CurString);
            m_CurValueText.text = "X" + TDGroundTable.GetData(DataClassHandler<GameData>.data.GetGroundLv()).dsc;
            m_NextValueText.text = "X" + TDGroundTable.GetData(DataClassHandler<GameData>.data.GetGroundLv() + 1).dsc;
            CurGroundLv = DataClassHandler<GameData>.data.GetGroundLv();
            // Above level 11 no cost is read and no click listeners are added, so neither button
            // reacts and NeedCost keeps its default value.
            if (CurGroundLv <= 11)
            {
                // The cost is read from the level+1 row, the price of the level being bought, and
                // is parsed from its string form into a BigInteger.
                string text = TDGroundTable.GetData(DataClassHandler<GameData>.data.GetGroundLv()+1).unlockCost;
                NeedCost = new BigInteger(text);
                m_Text.text = StringHelper.FormatBigMoney(NeedCost);
                // The sprite only reflects the coins held when the panel initialises; the check
                // that actually gates the purchase is repeated in UnlockNextGround.
                if (PlayerInfoMgr.playerCoins < NeedCost)
                {
                    m_CostBtn.transform.GetComponent<Image>().sprite = FindSprite("TanKuanghui");
                }
                else
                {
                    m_CostBtn.transform.GetComponent<Image>().sprite = FindSprite("TanKuanglv");
                }
                
                if (m_NotNowgBtn != null)
                {
                    m_NotNowgBtn.onClick.AddListener(Back);
                }
                if (m_CostBtn != null)
                {
                    m_CostBtn.onClick.AddListener(UnlockNextGround);
                }
            }

        }

        private void Back()
        {
            CloseSelfPanel();
        }
        private void UnlockNextGround()
        {
            // The coins may have dropped below the cost since the sprite was chosen, so a click
            // with too few coins returns without closing the panel.
            if(PlayerInfoMgr.playerCoins < NeedCost)
            {
                return;
            }
            // The analytics event carries the level before the raise. ChangeFloor gets the level
            // read again after AddGroundLv, so it receives the new value.
            TMonoSingleton<DataAnalysisMgr>.S.CustomEvent("GroundLV", DataClassHandler<GameData>.data.GetGroundLv().ToString());
            CloseSelfPanel();
            PlayerInfoMgr.AddCoins(-NeedCost);
            DataClassHandler<GameData>.data.AddGroundLv();
            TMonoSingleton<GameCtrl>.S.ChangeFloor(DataClassHandler<GameData>.data.GetGroundLv());
        }
        protected override void OnOpen()
        {
            base.OnOpen();
        }

        protected override void OnPanelOpen(params object[] args)
        {
            base.OnPanelOpen(args);
            if (args == null || args.Length <= 0)
            {
                return;
            }

        }

        private void OnClosePanel()
        {
            CloseSelfPanel();
        }
    }

}
