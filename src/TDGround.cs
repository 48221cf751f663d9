/*
 * Holds one row of the Ground table: three integer columns (ID, Strength, EffectIndex) and seven
 * columns kept as raw strings, including BaseValue and UnlockCost. The table class passes a field
 * map built from GetFieldHeadIndex into ReadRow, which fills the fields one at a time. The
 * properties then return them unchanged, and no string column is parsed here.
 */
using System.Collections.Generic;
using Ixberex;
using SydaTia.Game;

namespace SydaTia.Game
{
    public class TDGround
    {
        
        /// <summary>
        /// String columns stay null when the row has no field for them; the EInt columns stay 0.
        /// </summary>
        private string m_BaseValue;
        private string m_UnlockCost;
        private string m_Ground;
        private string m_UI;
        private string m_Dsc;
        private string m_GrassID;
        private string m_VideoIndex;
        private EInt m_ID = 0;
        private EInt m_Strength = 0;
        private EInt m_EffectIndex = 0;

        public TDGround()
        {

        }

        public void Reset()
        {
        }

        /// <summary>
        /// The table uses iD as the dictionary key for each row.
        /// </summary>
        public int iD
        {
            get {
                    return m_ID;
                }
        }

        public string baseValue {
            get {
                    return m_BaseValue;
                }
        }

        public int strength
        {
            get {
                    return m_Strength;
                }
        }

        public string unlockCost {
            get {
                    return m_UnlockCost;
                }
        }

        public string ground {
            get {
                    return m_Ground;
                }
        }

        public string uI {
            get {
                    return m_UI;
                }
        }

        public string dsc {
            get {
                    return m_Dsc;
                }
        }

        public string grassID {
            get {
                    return m_GrassID;
                }
        }

        public int effectIndex
        {
            get {
                    return m_EffectIndex;
                }
        }

        public string videoIndex {
            get {
                    return m_VideoIndex;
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
                // Cases 0 to 9 line up with the ten entries of GetFieldHeadIndex. With a map of
                // {0, 3}, the first field goes to m_ID via ReadInt and the second to m_UnlockCost
                // via ReadString. Changing a column between number and text therefore means
                // changing both the field type and the read call here.
                switch (filedIndex[fieldIndex])
                {
                    case 0:
                        m_ID = dataR.ReadInt();
                        break;
                    case 1:
                        m_BaseValue = dataR.ReadString();
                        break;
                    case 2:
                        m_Strength = dataR.ReadInt();
                        break;
                    case 3:
                        m_UnlockCost = dataR.ReadString();
                        break;
                    case 4:
                        m_Ground = dataR.ReadString();
                        break;
                    case 5:
                        m_UI = dataR.ReadString();
                        break;
                    case 6:
                        m_Dsc = dataR.ReadString();
                        break;
                    case 7:
                        m_GrassID = dataR.ReadString();
                        break;
                    case 8:
                        m_EffectIndex = dataR.ReadInt();
                        break;
                    case 9:
                        m_VideoIndex = dataR.ReadString();
                        break;
                }
            }
        }

        /// <summary>
        /// Keys use "ID" in capitals, unlike the "Id" used by other tables, and this dictionary
        /// uses the default case-sensitive comparer. Adding a column means a new entry here with
        /// the next number, a matching case in ReadRow, and a backing field with its property.
        /// </summary>
        public static Dictionary<string, int> GetFieldHeadIndex()
        {
            Dictionary<string, int> dic = new Dictionary<string, int>(10);
            dic.Add("ID", 0);
            dic.Add("BaseValue", 1);
            dic.Add("Strength", 2);
            dic.Add("UnlockCost", 3);
            dic.Add("Ground", 4);
            dic.Add("UI", 5);
            dic.Add("Dsc", 6);
            dic.Add("GrassID", 7);
            dic.Add("EffectIndex", 8);
            dic.Add("VideoIndex", 9);
            return dic;
        }
}

}
