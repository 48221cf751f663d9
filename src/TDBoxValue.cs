/*
 * Holds one row of the BoxValue table, an id and a multiple, both stored as EInt and returned as
 * int. ReadRow fills them from the field map that the table class builds out of GetFieldHeadIndex,
 * and a column missing from a row leaves its value at 0.
 */
using System.Collections.Generic;
using Ixberex;
using SydaTia.Game;

namespace SydaTia.Game
{
    public class TDBoxValue
    {
        
        private EInt m_Id = 0;
        private EInt m_Multiple = 0;

        public TDBoxValue()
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

        public int multiple
        {
            get {
                    return m_Multiple;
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
                // Cases 0 and 1 are the values given to "Id" and "Multiple" in GetFieldHeadIndex;
                // a field index past the end of filedIndex throws.
                switch (filedIndex[fieldIndex])
                {
                    case 0:
                        m_Id = dataR.ReadInt();
                        break;
                    case 1:
                        m_Multiple = dataR.ReadInt();
                        break;
                }
            }
        }

        public static Dictionary<string, int> GetFieldHeadIndex()
        {
            Dictionary<string, int> dic = new Dictionary<string, int>(2);
            dic.Add("Id", 0);
            dic.Add("Multiple", 1);
            return dic;
        }
}

}
