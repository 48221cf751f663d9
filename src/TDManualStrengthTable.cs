/*
 * Loads the ManualStrength table from raw bytes into a static dictionary keyed by level and a list
 * in file order. Parse, which Reload simply repeats, clears both collections and reads the header
 * map once. It then builds, fills and stores one TDManualStrength per row, and GetData, count and
 * dataList read the result.
 */
using System.Collections.Generic;
using Ixberex;

namespace SydaTia.Game
{
    public static class TDManualStrengthTable
    {
        private static TDTableMetaData m_MetaData = new TDTableMetaData(Parse,"ManualStrength");

        private static Dictionary<int, TDManualStrength> m_DataCache = new Dictionary<int, TDManualStrength>();

        private static List<TDManualStrength> m_DataList = new List<TDManualStrength>();

        private static void CompleteRowAdd(TDManualStrength tdData)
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
            // Clearing first makes a reload replace the table rather than append to it; callers
            // holding old rows keep the old instances.
            m_DataCache.Clear();
            m_DataList.Clear();

            DataStreamReader reader = new DataStreamReader(fileData);

            int rowCount = reader.GetRowCount();
            int[] fieldsMap = reader.GetFieldIndex(TDManualStrength.GetFieldHeadIndex());
            for (int index = 0; index < rowCount; index++)
            {            
                TDManualStrength item = new TDManualStrength();
                item.ReadRow(reader, fieldsMap);
                OnAddRow(item);
                item.Reset();
                CompleteRowAdd(item);
            }
            Log.i(string.Format("Parse Success TDManualStrength"));
        }

        private static void OnAddRow(TDManualStrength memberInstance)
        {
            // Level is the key, so a file with levels 1, 2, 2 ends with count 2 and an error
            // logged for the second level 2.
            int tKeyValue = memberInstance.level;
            if (m_DataCache.ContainsKey(tKeyValue))
            {
                Log.e(string.Format("Invaild,  TDManualStrengthTable Id already exists {0}", tKeyValue));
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

        /// <summary>
        /// Hands out the stored list itself, in file order minus dropped duplicates.
        /// </summary>
        public static List<TDManualStrength> dataList
        {
            get
            {
                return m_DataList;
            }
        }

        /// <summary>
        /// A level not in the table yields null after a warning.
        /// </summary>
        public static TDManualStrength GetData(int key)
        {
            if (m_DataCache.ContainsKey(key))
            {
                return m_DataCache[key];
            }

            Log.w(string.Format("Can't find key {0} in TDManualStrength", key));
            return null;
        }

    }

}
