/*
 * Holds one row of the Wheel table: integer Id, Weight and RewardCount, and four columns kept as
 * raw strings, among them HandlerName and Amount. The table class passes a field map built from
 * GetFieldHeadIndex to ReadRow once per row. The properties then return the stored values as read.
 */
using System.Collections.Generic;
using Ixberex;
using SydaTia.Game;

namespace SydaTia.Game
{
    public class TDWheel
    {
        
        private string m_TitleIcon;
        private string m_DesIcon;
        private string m_HandlerName;
        /// <summary>
        /// Amount is kept as text, and nothing here converts it to a number.
        /// </summary>
        private string m_Amount;
        private EInt m_Id = 0;
        private EInt m_Weight = 0;
        private EInt m_RewardCount = 0;

        public TDWheel()
        {

        }

        public void Reset()
        {
        }

        public int id
        {
            get {
                    return m_Id;
                }
        }

        public string titleIcon {
            get {
                    return m_TitleIcon;
                }
        }

        public string desIcon {
            get {
                    return m_DesIcon;
                }
        }

        public string handlerName {
            get {
                    return m_HandlerName;
                }
        }

        public string amount {
            get {
                    return m_Amount;
                }
        }

        public int weight
        {
            get {
                    return m_Weight;
                }
        }

        public int rewardCount
        {
            get {
                    return m_RewardCount;
                }
        }

        /// <summary>
        /// Each loop pass reads one field, stopping when MoreFieldOnRow returns -1; a column
        /// missing from the row leaves its field at 0 or null.
        /// </summary>
        public void ReadRow(DataStreamReader dataR, int[] filedIndex)
        {
            int fieldIndex = 0;
            while(true) {
                fieldIndex = dataR.MoreFieldOnRow();
                if (fieldIndex == -1) {
                    break;
                }
                // With a map of {0, 5, 6}, the fields go to m_Id, m_Weight and m_RewardCount; a
                // map value with no case reads nothing here.
                switch (filedIndex[fieldIndex])
                {
                    case 0:
                        m_Id = dataR.ReadInt();
                        break;
                    case 1:
                        m_TitleIcon = dataR.ReadString();
                        break;
                    case 2:
                        m_DesIcon = dataR.ReadString();
                        break;
                    case 3:
                        m_HandlerName = dataR.ReadString();
                        break;
                    case 4:
                        m_Amount = dataR.ReadString();
                        break;
                    case 5:
                        m_Weight = dataR.ReadInt();
                        break;
                    case 6:
                        m_RewardCount = dataR.ReadInt();
                        break;
                }
            }
        }

        /// <summary>
        /// Values 0 to 6 must stay equal to the case labels in ReadRow; the capacity 7 is the entry
        /// count.
        /// </summary>
        public static Dictionary<string, int> GetFieldHeadIndex()
        {
            Dictionary<string, int> dic = new Dictionary<string, int>(7);
            dic.Add("Id", 0);
            dic.Add("TitleIcon", 1);
            dic.Add("DesIcon", 2);
            dic.Add("HandlerName", 3);
            dic.Add("Amount", 4);
            dic.Add("Weight", 5);
            dic.Add("RewardCount", 6);
            return dic;
        }
}

}
