/*
 * Keeps the Purchase rows both in a dictionary keyed by id and in a list in file order. Parse is
 * handed to TDTableMetaData as its callback, and it rebuilds both from the file bytes row by row.
 * For a repeated id, the first row wins and later ones are logged and dropped. GetData gives null,
 * with a warning, for an unknown key.
 */
using System.Collections.Generic;
using Ixberex;

namespace SydaTia.Game
{
    /// <summary>
    /// Static lookup for TDPurchase rows, keyed by the string id.
    /// </summary>
    public static class TDPurchaseTable
    {
        /// <summary>
        /// Registers Parse as the loader for the table named "Purchase".
        /// </summary>
        private static TDTableMetaData m_MetaData = new TDTableMetaData(Parse,"Purchase");

        private static Dictionary<string, TDPurchase> m_DataCache = new Dictionary<string, TDPurchase>();

        private static List<TDPurchase> m_DataList = new List<TDPurchase>();

        private static void CompleteRowAdd(TDPurchase tdData)
        {

        }

        public static TDTableMetaData metaData
        {
            get
            {
                return m_MetaData;
            }
        }

        
        public static void Parse(byte[] fileData)
        {
            // Clearing first means a second Parse replaces the rows instead of adding to them, and
            // the duplicate check then sees no old ids.
            m_DataCache.Clear();
            m_DataList.Clear();

            DataStreamReader reader = new DataStreamReader(fileData);

            int rowCount = reader.GetRowCount();
            // The column map is built once from the header and reused for every row.
            int[] fieldsMap = reader.GetFieldIndex(TDPurchase.GetFieldHeadIndex());
            for (int index = 0; index < rowCount; index++)
            {            
                TDPurchase item = new TDPurchase();
                item.ReadRow(reader, fieldsMap);
                OnAddRow(item);
                // Reset and CompleteRowAdd have empty bodies, so a row is final once ReadRow
                // returns.
                item.Reset();
                CompleteRowAdd(item);
            }
            Log.i(string.Format("Parse Success TDPurchase"));
        }

        private static void OnAddRow(TDPurchase memberInstance)
        {
            // A row without an Id field leaves id null, and ContainsKey then throws
            // ArgumentNullException.
            string tKeyValue = memberInstance.id;
            // Example: rows p0, p1, p0 keep the first p0 in both collections, so dataList holds 2
            // rows.
            if (m_DataCache.ContainsKey(tKeyValue))
            {
                Log.e(string.Format("Invaild,  TDPurchaseTable Id already exists {0}", tKeyValue));
            }
            else
            {
                m_DataCache.Add(tKeyValue, memberInstance);
                m_DataList.Add(memberInstance);
            }
        }

        public static List<TDPurchase> dataList
        {
            get
            {
                // The list itself is returned, so a caller that changes it changes the table.
                return m_DataList;
            }
        }

        public static TDPurchase GetData(string key)
        {
            if (m_DataCache.ContainsKey(key))
            {
                return m_DataCache[key];
            }

            Log.w(string.Format("Can't find key {0} in TDPurchase", key));
            return null;
        }

    }

}
