/*
 * Holds one row of the Purchase table as three strings, filled only by ReadRow. TDPurchaseTable
 * makes one object per row and calls ReadRow with a column map built from GetFieldHeadIndex. The
 * properties are read-only.
 */
using System.Collections.Generic;
using Ixberex;
using SydaTia.Game;

namespace SydaTia.Game
{
    /// <summary>
    /// One Purchase row: the key the game asks for (e.g. "p0"), the store product id and the
    /// price text shown on the buy button.
    /// </summary>
    public class TDPurchase
    {
        
        private string m_Id;
        private string m_ProductId;
        private string m_Price;

        public TDPurchase()
        {

        }

        public void Reset()
        {
        }

        public string id
        {
            get {
                    return m_Id;
                }
        }

        public string productId
        {
            get {
                return m_ProductId;
            }
        }

        public string price
        {
            get {
                return m_Price;
            }
        }

        public void ReadRow(DataStreamReader dataR, int[] filedIndex)
        {
            int fieldIndex = 0;
            while(true) {
                // The returned value is used as an index into filedIndex; -1 ends the row.
                fieldIndex = dataR.MoreFieldOnRow();
                if (fieldIndex == -1) {
                    break;
                }
                // filedIndex turns a column position in the file into the number from
                // GetFieldHeadIndex; any other number matches no case and reads nothing.
                switch (filedIndex[fieldIndex])
                {
                    case 0:
                        m_Id = dataR.ReadString();
                        break;
                    case 1:
                        m_ProductId = dataR.ReadString();
                        break;
                    case 2:
                        m_Price = dataR.ReadString();
                        break;
                }
            }
        }

        public static Dictionary<string, int> GetFieldHeadIndex()
        {
            // The keys are the column headers expected in the file, and the numbers are ReadRow's
            // case labels, so the two must change together.
            Dictionary<string, int> dic = new Dictionary<string, int>(3);
            dic.Add("Id", 0);
            dic.Add("ProductId", 1);
            dic.Add("Price", 2);
            return dic;
        }
}

}
