/*
 * Loads the Mission table from raw bytes into a static dictionary keyed by id and a list in file
 * order, and answers lookups from them. Parse clears both collections and builds the header map
 * once. For each row it then creates a TDMission, fills it through ReadRow and stores it through
 * OnAddRow.
 */
using System.Collections.Generic;
using Ixberex;

namespace SydaTia.Game
{
    public static class TDMissionTable
    {
        private static TDTableMetaData m_MetaData = new TDTableMetaData(Parse,"Mission");

        private static Dictionary<int, TDMission> m_DataCache = new Dictionary<int, TDMission>();

        private static List<TDMission> m_DataList = new List<TDMission>();

        private static void CompleteRowAdd(TDMission tdData)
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
            // Without these clears, a Reload would mix old and new rows and report every reused id
            // as a duplicate.
            m_DataCache.Clear();
            m_DataList.Clear();

            DataStreamReader reader = new DataStreamReader(fileData);

            int rowCount = reader.GetRowCount();
            int[] fieldsMap = reader.GetFieldIndex(TDMission.GetFieldHeadIndex());
            for (int index = 0; index < rowCount; index++)
            {            
                TDMission item = new TDMission();
                item.ReadRow(reader, fieldsMap);
                OnAddRow(item);
                item.Reset();
                CompleteRowAdd(item);
            }
            Log.i(string.Format("Parse Success TDMission"));
        }

        private static void OnAddRow(TDMission memberInstance)
        {
            // The first row for an id is kept; a later one is logged and left out of both
            // collections, so count equals dataList.Count.
            int tKeyValue = memberInstance.id;
            if (m_DataCache.ContainsKey(tKeyValue))
            {
                Log.e(string.Format("Invaild,  TDMissionTable Id already exists {0}", tKeyValue));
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

        public static List<TDMission> dataList
        {
            get
            {
                return m_DataList;
            }
        }

        /// <summary>
        /// An unknown id logs a warning and returns null, after a ContainsKey check and only then
        /// the indexer.
        /// </summary>
        public static TDMission GetData(int key)
        {
            if (m_DataCache.ContainsKey(key))
            {
                return m_DataCache[key];
            }

            Log.w(string.Format("Can't find key {0} in TDMission", key));
            return null;
        }

    }

}
