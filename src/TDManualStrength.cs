/*
 * Holds one row of the ManualStrength table, with the same five columns and layout as
 * TDAutoStrength: level, strength, a raw cost string, ground and a description. Its table class
 * builds the header map with GetFieldHeadIndex, drives ReadRow once per row, reads the values back
 * through the properties, and keys rows by level.
 */
using System.Collections.Generic;
using Ixberex;
using SydaTia.Game;

namespace SydaTia.Game
{
    public class TDManualStrength
    {
        
        private string m_Cost;
        private string m_Dsc;
        private EInt m_Level = 0;
        private EInt m_Strength = 0;
        private EInt m_Ground = 0;

        public TDManualStrength()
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

        /// <summary>
        /// Reads fields until MoreFieldOnRow returns -1, with each one routed by filedIndex to a
        /// case; a field absent from the row leaves its EInt at 0 and its string at null.
        /// </summary>
        public void ReadRow(DataStreamReader dataR, int[] filedIndex)
        {
            int fieldIndex = 0;
            while(true) {
                fieldIndex = dataR.MoreFieldOnRow();
                if (fieldIndex == -1) {
                    break;
                }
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

        /// <summary>
        /// The values 0 to 4 are the case labels in ReadRow; renumbering one side without the other
        /// sends data to the wrong field.
        /// </summary>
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
