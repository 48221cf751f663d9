using UnityEngine;
using System.Collections.Generic;

namespace SydaTia.Game
{
    /// <summary>
    /// Static cache of the "ManualStrength" sheet, keyed by level.
    /// </summary>
    public static class TDManualStrengthTable
    {
        private static Ixberex.TDTableMetaData m_MetaData = new Ixberex.TDTableMetaData(Parse, "ManualStrength");
        private static Dictionary<int, TDManualStrength> m_DataCache = new Dictionary<int, TDManualStrength>();
        private static List<TDManualStrength> m_DataList = new List<TDManualStrength>();
        /// <summary>
        /// Per-row hook run after a row is stored; it has no body here.
        /// </summary>
        private static void CompleteRowAdd(TDManualStrength tdData)
        {
        }

        public static Ixberex.TDTableMetaData metaData
        {
            get
            {
                return m_MetaData;
            }
        }

        /// <summary>
        /// Clears both caches first, so a second Parse or Reload replaces the data rather than
        /// merging with it.
        /// </summary>
        public static void Parse(byte[] fileData)
        {
            m_DataCache.Clear();
            m_DataList.Clear();
            Ixberex.DataStreamReader dr = new Ixberex.DataStreamReader(fileData);
            int rowCount = dr.GetRowCount();
            // Maps each sheet column to the field slot numbers that
            // TDManualStrength.GetFieldHeadIndex declares.
            int[] fieldFlagList = dr.GetFieldIndex(TDManualStrength.GetFieldHeadIndex());
            for (int r = 0; r < rowCount; r++)
            {
                TDManualStrength memberInstance = new TDManualStrength();
                memberInstance.ReadRow(dr, fieldFlagList);
                OnAddRow(memberInstance);
                memberInstance.Reset();
                CompleteRowAdd(memberInstance);
            }
            Ixberex.Log.i(string.Format("Parse Success TDManualStrength"));
        }

        /// <summary>
        /// Level is the unique key. On a duplicate level the first row is kept and later rows are
        /// logged and dropped, so count and dataList hold unique levels only, in file order.
        /// </summary>
        private static void OnAddRow(TDManualStrength memberInstance)
        {
            int key = memberInstance.level;
            if (true == m_DataCache.ContainsKey(key))
            {
                Ixberex.Log.e(string.Format("Invaild,  TDManualStrengthTable Id already exists {0}", key));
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

        public static List<TDManualStrength> dataList
        {
            get
            {
                return m_DataList;
            }
        }

        /// <summary>
        /// Returns null and logs a warning when the level is absent, so callers must null-check.
        /// </summary>
        public static TDManualStrength GetData(int key)
        {
            if (m_DataCache.ContainsKey(key))
            {
                return m_DataCache[key];
            }
            Ixberex.Log.w(string.Format("Can't find key {0} in TDManualStrength", key));
            return null;
        }

    }
}
