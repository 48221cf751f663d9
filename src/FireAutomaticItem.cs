/*
 * Fills the fire upgrade row with the automatic fire's values. Its level and unlock flag come from
 * the saved FireAutomaticData, and the cost, description and required floor of a level are read
 * from that level's AutoStrength row. A purchase adds a level and then sets the unlock.
 */
using Ixberex;

namespace SydaTia.Game
{
    /// <summary>
    /// Upgrade row of the automatic fire, driven by FireAutomaticData and the AutoStrength table.
    /// The first level bought unlocks automatic fire.
    /// </summary>
    public class FireAutomaticItem : FireUpgradeItem
    {
        private FireAutomaticData Data
        {
            get { return DataClassHandler<GameData>.data.fireAutomaticData; }
        }

        protected override int Lv
        {
            get { return Data.FireAutoLv; }
        }

        protected override bool IsUnlock
        {
            get { return Data.IsUnlock; }
        }

        protected override string Label
        {
            get { return "Auto Fire"; }
        }

        protected override string AdTag
        {
            get { return "OnFireAutoAddLv"; }
        }

        /// <summary>
        /// The cost is a string, which the base row parses into a BigInteger before comparing it
        /// with the coins.
        /// </summary>
        protected override string CostOf(int lv)
        {
            return TDAutoStrengthTable.GetData(lv).cost;
        }

        protected override string DscOf(int lv)
        {
            return TDAutoStrengthTable.GetData(lv).dsc;
        }

        protected override int GroundOf(int lv)
        {
            return TDAutoStrengthTable.GetData(lv).ground;
        }

        protected override void AddLv()
        {
            Data.AddFireAutoLv();
            Data.SetUnlock();
        }
    }
}
