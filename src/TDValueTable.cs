/*
 * Loads the Value table from raw bytes into two static collections: a dictionary keyed by level
 * and a list in row order. Parse clears both and gets the column-to-slot array once from TDValue's
 * header map. It then reads each row into a new TDValue and adds it. The metadata object is built
 * with Parse and the table name, and it is exposed for outside use.
 */
using UnityEngine;
using System.Collections.Generic;

namespace SydaTia.Game
{
    public static class TDValueTable
    {
        private static Ixberex.TDTableMetaData m_MetaData = new Ixberex.TDTableMetaData(Parse, "Value");
        private static Dictionary<int, TDValue> m_DataCache = new Dictionary<int, TDValue>();
        private static List<TDValue> m_DataList = new List<TDValue>();
        private static void CompleteRowAdd(TDValue tdData)
        {
        }

        public static Ixberex.TDTableMetaData metaData
        {
            get
            {
                return m_MetaData;
            }
        }

        public static void Parse(byte[] fileData)
        {
            m_DataCache.Clear();
            // Clearing first makes Reload a full replacement rather than a merge with earlier
            // data.
            m_DataList.Clear();
            Ixberex.DataStreamReader dr = new Ixberex.DataStreamReader(fileData);
            int rowCount = dr.GetRowCount();
            int[] fieldFlagList = dr.GetFieldIndex(TDValue.GetFieldHeadIndex());
            for (int r = 0; r < rowCount; r++)
            {
                TDValue memberInstance = new TDValue();
                memberInstance.ReadRow(dr, fieldFlagList);
                OnAddRow(memberInstance);
                memberInstance.Reset();
                CompleteRowAdd(memberInstance);
            }
            Ixberex.Log.i(string.Format("Parse Success TDValue"));
        }

        private static void OnAddRow(TDValue memberInstance)
        {
            int key = memberInstance.level;
            // When a level repeats, an error is logged and the later row is dropped from both
            // collections. The first row with that level is kept, so count always equals the list
            // length.
            if (true == m_DataCache.ContainsKey(key))
            {
                Ixberex.Log.e(string.Format("Invaild,  TDValueTable Id already exists {0}", key));
                return;
            }
            m_DataCache.Add(key, memberInstance);
            m_DataList.Add(memberInstance);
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

        public static List<TDValue> dataList
        {
            get
            {
                // The table's own list is returned, so changes made by callers alter the shared
                // data.
                return m_DataList;
            }
        }

        /// <summary>
        /// A missing key logs a warning and returns null, so callers must check the result.
        /// </summary>
        public static TDValue GetData(int key)
        {
            if (m_DataCache.ContainsKey(key))
            {
                return m_DataCache[key];
            }
            Ixberex.Log.w(string.Format("Can't find key {0} in TDValue", key));
            return null;
        }

    }
}
