/*
 * Holds one row of the AutoStrength table: a level, a strength value, a cost kept as raw text, a
 * ground number and a description. The table class builds the header map with GetFieldHeadIndex
 * and hands the reader's resulting field map to ReadRow once per row. After that, the read-only
 * properties return the stored values unchanged.
 */
using System.Collections.Generic;
using Ixberex;
using SydaTia.Game;

namespace SydaTia.Game
{
    public class TDAutoStrength
    {
        
        private string m_Cost;
        private string m_Dsc;
        /// <summary>
        /// EInt fields take plain int values and return them as int, so a column absent from a row
        /// leaves its property at 0, while absent string columns stay null.
        /// </summary>
        private EInt m_Level = 0;
        private EInt m_Strength = 0;
        private EInt m_Ground = 0;

        public TDAutoStrength()
        {

        }

        public void Reset()
        {
        }

        public int level
        {
            get {
                    return m_Level;
                }
        }

        public int strength
        {
            get {
                    return m_Strength;
                }
        }

        public string cost {
            get {
                    return m_Cost;
                }
        }

        public int ground
        {
            get {
                    return m_Ground;
                }
        }

        public string dsc {
            get {
                    return m_Dsc;
                }
        }

        public void ReadRow(DataStreamReader dataR, int[] filedIndex)
        {
            int fieldIndex = 0;
            while(true) {
                fieldIndex = dataR.MoreFieldOnRow();
                if (fieldIndex == -1) {
                    break;
                }
                // The case numbers must match the values in GetFieldHeadIndex; with a map of {4,
                // 0}, the row's first field fills m_Dsc and its second fills m_Level.
                switch (filedIndex[fieldIndex])
                {
                    case 0:
                        m_Level = dataR.ReadInt();
                        break;
                    case 1:
                        m_Strength = dataR.ReadInt();
                        break;
                    case 2:
                        m_Cost = dataR.ReadString();
                        break;
                    case 3:
                        m_Ground = dataR.ReadInt();
                        break;
                    case 4:
                        m_Dsc = dataR.ReadString();
                        break;
                }
            }
        }

        public static Dictionary<string, int> GetFieldHeadIndex()
        {
            Dictionary<string, int> dic = new Dictionary<string, int>(5);
            dic.Add("Level", 0);
            dic.Add("Strength", 1);
            dic.Add("Cost", 2);
            dic.Add("Ground", 3);
            dic.Add("Dsc", 4);
            return dic;
        }
}

}
