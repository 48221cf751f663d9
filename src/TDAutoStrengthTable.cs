/*
 * Loads the AutoStrength table from raw bytes into a static dictionary keyed by level and a list
 * kept in file order, and serves lookups from them. Parse and Reload both wipe the old rows first,
 * then build one TDAutoStrength per row through ReadRow and store it with OnAddRow. Callers get
 * rows by level through GetData, or walk every stored row through dataList.
 */
using System.Collections.Generic;
using Ixberex;

namespace SydaTia.Game
{
    public static class TDAutoStrengthTable
    {
        /// <summary>
        /// Pairs the Parse method group with the table name "AutoStrength"; metaData exposes this
        /// single instance.
        /// </summary>
        private static TDTableMetaData m_MetaData = new TDTableMetaData(Parse,"AutoStrength");

        private static Dictionary<int, TDAutoStrength> m_DataCache = new Dictionary<int, TDAutoStrength>();

        private static List<TDAutoStrength> m_DataList = new List<TDAutoStrength>();

        private static void CompleteRowAdd(TDAutoStrength tdData)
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
            int[] fieldsMap = reader.GetFieldIndex(TDAutoStrength.GetFieldHeadIndex());
            for (int index = 0; index < rowCount; index++)
            {            
                TDAutoStrength item = new TDAutoStrength();
                item.ReadRow(reader, fieldsMap);
                OnAddRow(item);
                item.Reset();
                CompleteRowAdd(item);
            }
            Log.i(string.Format("Parse Success TDAutoStrength"));
        }

        private static void OnAddRow(TDAutoStrength memberInstance)
        {
            // Rows are keyed by level, not by an id column, so two rows with the same level
            // collide. The first stays; the later one is logged and kept out of both collections,
            // so count and dataList.Count stay equal.
            int tKeyValue = memberInstance.level;
            if (m_DataCache.ContainsKey(tKeyValue))
            {
                Log.e(string.Format("Invaild,  TDAutoStrengthTable Id already exists {0}", tKeyValue));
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

        public static List<TDAutoStrength> dataList
        {
            get
            {
                return m_DataList;
            }
        }

        public static TDAutoStrength GetData(int key)
        {
            if (m_DataCache.ContainsKey(key))
            {
                return m_DataCache[key];
            }

            Log.w(string.Format("Can't find key {0} in TDAutoStrength", key));
            return null;
        }

    }

}
