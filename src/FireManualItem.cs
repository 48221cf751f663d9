/*
 * Fills the fire upgrade row with the manual fire's values, read from the saved FireManualData and
 * from each level's ManualStrength row. Besides adding a level and unlocking, a purchase hides the
 * tap power tip that GameCtrl shows on the gaming panel when a shot is too weak to cut a layer.
 */
using Ixberex;

namespace SydaTia.Game
{
    /// <summary>
    /// Upgrade row of the manual fire (tap power), driven by FireManualData and the
    /// ManualStrength table. The first level bought unlocks manual fire.
    /// </summary>
    public class FireManualItem : FireUpgradeItem
    {
        private FireManualData Data
        {
            get { return DataClassHandler<GameData>.data.fireManualData; }
        }

        protected override int Lv
        {
            get { return Data.FireManLv; }
        }

        protected override bool IsUnlock
        {
            get { return Data.IsUnlock; }
        }

        protected override string Label
        {
            get { return "Tap Power"; }
        }

        protected override string AdTag
        {
            get { return "OnFireManAddLv"; }
        }

        protected override string CostOf(int lv)
        {
            return TDManualStrengthTable.GetData(lv).cost;
        }

        protected override string DscOf(int lv)
        {
            return TDManualStrengthTable.GetData(lv).dsc;
        }

        protected override int GroundOf(int lv)
        {
            return TDManualStrengthTable.GetData(lv).ground;
        }

        protected override void AddLv()
        {
            Data.AddFireManLv();
            Data.SetUnlock();
            // The as cast yields null unless the found panel is a NewGamingPanel, and the check
            // then skips the tip.
            NewGamingPanel panel = TMonoSingleton<UIMgr>.S.FindPanel<UIID>(UIID.GamingPanel) as NewGamingPanel;
            if (panel != null)
            {
                panel.HideTapPowerTips();
            }
        }
    }
}
