/*
 * Loads the BoxValue table from raw bytes into a static dictionary keyed by id and a list in file
 * order, then answers lookups from them. Each Parse or Reload clears both collections before
 * reading, so the table holds only the latest file's rows. Instances handed out earlier are
 * separate objects and keep their old values.
 */
using System.Collections.Generic;
using Ixberex;

namespace SydaTia.Game
{
    public static class TDBoxValueTable
    {
        private static TDTableMetaData m_MetaData = new TDTableMetaData(Parse,"BoxValue");

        private static Dictionary<int, TDBoxValue> m_DataCache = new Dictionary<int, TDBoxValue>();

        private static List<TDBoxValue> m_DataList = new List<TDBoxValue>();

        private static void CompleteRowAdd(TDBoxValue tdData)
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

            // A fresh reader is made per call, and the header map is built once before the loop
            // and reused for every row.
            DataStreamReader reader = new DataStreamReader(fileData);

            int rowCount = reader.GetRowCount();
            int[] fieldsMap = reader.GetFieldIndex(TDBoxValue.GetFieldHeadIndex());
            for (int index = 0; index < rowCount; index++)
            {            
                TDBoxValue item = new TDBoxValue();
                item.ReadRow(reader, fieldsMap);
                OnAddRow(item);
                item.Reset();
                CompleteRowAdd(item);
            }
            Log.i(string.Format("Parse Success TDBoxValue"));
        }

        private static void OnAddRow(TDBoxValue memberInstance)
        {
            int tKeyValue = memberInstance.id;
            // A repeated id is logged as an error and dropped; the first row with that id wins.
            if (m_DataCache.ContainsKey(tKeyValue))
            {
                Log.e(string.Format("Invaild,  TDBoxValueTable Id already exists {0}", tKeyValue));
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

        public static List<TDBoxValue> dataList
        {
            get
            {
                return m_DataList;
            }
        }

        /// <summary>
        /// Returns null after a warning for an unknown id, so callers must check the result.
        /// </summary>
        public static TDBoxValue GetData(int key)
        {
            if (m_DataCache.ContainsKey(key))
            {
                return m_DataCache[key];
            }

            Log.w(string.Format("Can't find key {0} in TDBoxValue", key));
            return null;
        }

    }

}
