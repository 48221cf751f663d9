/*
 * Gives the metadata of every table the game reads at start, where each entry pairs a table file
 * name with its parse callback. The getter builds a new list on each read, so a caller may change
 * the returned list without affecting later reads.
 */
using System.Collections.Generic;
using SydaTia.Game;

namespace Ixberex
{
    /// <summary>
    /// The tables the game loads at start, one entry per table file.
    /// </summary>
    public static class TDTableConfig
    {
        public static List<TDTableMetaData> preLoadTableList
        {
            get
            {
                // A new table shows up in this list only once its metaData is added here. Callers
                // see the entries in the order written.
                return new List<TDTableMetaData>
                {
                    TDAttackFreqTable.metaData,
                    TDAttributeTable.metaData,
                    TDAutoStrengthTable.metaData,
                    TDBoxValueTable.metaData,
                    TDChangeValueTable.metaData,
                    TDCritTable.metaData,
                    TDGroundTable.metaData,
                    TDIncomeTable.metaData,
                    TDManualStrengthTable.metaData,
                    TDMissionTable.metaData,
                    TDPlayerExpTable.metaData,
                    TDPurchaseTable.metaData,
                    TDSkillTable.metaData,
                    TDSkinItemTable.metaData,
                    TDSpeedTable.metaData,
                    TDValueTable.metaData,
                    TDWeaponTable.metaData,
                    TDWheelTable.metaData,
                };
            }
        }
    }
}
