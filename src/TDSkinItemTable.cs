/*
 * Loads the skinItem table from raw bytes into a static dictionary keyed by each row's id and a
 * list in file order, and serves lookups from them. Parse clears both collections and asks
 * TDSkinItem.GetFieldHeadIndex for the header map. For each row it creates a TDSkinItem, calls its
 * ReadRow with that map, stores it through OnAddRow, then calls Reset and CompleteRowAdd.
 */
using System.Collections.Generic;
using Ixberex;

namespace SydaTia.Game
{
    public static class TDSkinItemTable
    {
        /// <summary>
        /// The name passed here is "skinItem" with a lowercase first letter, unlike the other
        /// tables, and it appears nowhere else in this class.
        /// </summary>
        private static TDTableMetaData m_MetaData = new TDTableMetaData(Parse,"skinItem");

        private static Dictionary<int, TDSkinItem> m_DataCache = new Dictionary<int, TDSkinItem>();

        private static List<TDSkinItem> m_DataList = new List<TDSkinItem>();

        private static void CompleteRowAdd(TDSkinItem tdData)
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
            m_DataCache.Clear();
            m_DataList.Clear();

            DataStreamReader reader = new DataStreamReader(fileData);

            int rowCount = reader.GetRowCount();
            int[] fieldsMap = reader.GetFieldIndex(TDSkinItem.GetFieldHeadIndex());
            for (int index = 0; index < rowCount; index++)
            {            
                TDSkinItem item = new TDSkinItem();
                item.ReadRow(reader, fieldsMap);
                OnAddRow(item);
                item.Reset();
                CompleteRowAdd(item);
            }
            Log.i(string.Format("Parse Success TDSkinItem"));
        }

        private static void OnAddRow(TDSkinItem memberInstance)
        {
            // A second row with an id already seen is logged and discarded, leaving the first in
            // place.
            int tKeyValue = memberInstance.id;
            if (m_DataCache.ContainsKey(tKeyValue))
            {
                Log.e(string.Format("Invaild,  TDSkinItemTable Id already exists {0}", tKeyValue));
            }
            else
            {
                m_DataCache.Add(tKeyValue, memberInstance);
                m_DataList.Add(memberInstance);
            }
        }

        public static void Reload(byte[] fileData)
        {
            Parse(fileData);
        }

        public static int count
        {
            get
            {
                return m_DataCache.Count;
            }
        }

        public static List<TDSkinItem> dataList
        {
            get
            {
                return m_DataList;
            }
        }

        public static TDSkinItem GetData(int key)
        {
            if (m_DataCache.ContainsKey(key))
            {
                return m_DataCache[key];
            }

            // Unknown ids log a warning and return null.
            Log.w(string.Format("Can't find key {0} in TDSkinItem", key));
            return null;
        }

    }

}
