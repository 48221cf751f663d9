/*
 * Loads the Wheel table from raw bytes into a static dictionary keyed by id and a list in file
 * order. Parse clears both collections and builds the header map once, then for each row creates a
 * TDWheel, fills it through ReadRow and stores it via OnAddRow. GetData, count and dataList read
 * the stored rows, and Reload runs Parse again on new bytes.
 */
using System.Collections.Generic;
using Ixberex;

namespace SydaTia.Game
{
    /// <summary>
    /// Static lookup for TDWheel rows, keyed by id.
    /// </summary>
    public static class TDWheelTable
    {
        /// <summary>
        /// Registers Parse as the loader for the table named "Wheel".
        /// </summary>
        private static TDTableMetaData m_MetaData = new TDTableMetaData(Parse,"Wheel");

        private static Dictionary<int, TDWheel> m_DataCache = new Dictionary<int, TDWheel>();

        private static List<TDWheel> m_DataList = new List<TDWheel>();

        private static void CompleteRowAdd(TDWheel tdData)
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
            // Clearing before reading makes each Parse replace the table; during the loop the
            // collections hold only the rows read so far.
            m_DataCache.Clear();
            m_DataList.Clear();

            DataStreamReader reader = new DataStreamReader(fileData);

            int rowCount = reader.GetRowCount();
            int[] fieldsMap = reader.GetFieldIndex(TDWheel.GetFieldHeadIndex());
            for (int index = 0; index < rowCount; index++)
            {            
                TDWheel item = new TDWheel();
                item.ReadRow(reader, fieldsMap);
                OnAddRow(item);
                item.Reset();
                CompleteRowAdd(item);
            }
            Log.i(string.Format("Parse Success TDWheel"));
        }

        private static void OnAddRow(TDWheel memberInstance)
        {
            // A later row with an id already stored logs an error and is dropped, so the first
            // definition wins.
            int tKeyValue = memberInstance.id;
            if (m_DataCache.ContainsKey(tKeyValue))
            {
                Log.e(string.Format("Invaild,  TDWheelTable Id already exists {0}", tKeyValue));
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
        /// This is the stored list itself, in file order without dropped duplicates; adding or
        /// removing items changes what the table holds until the next Parse.
        /// </summary>
        public static List<TDWheel> dataList
        {
            get
            {
                return m_DataList;
            }
        }

        public static TDWheel GetData(int key)
        {
            if (m_DataCache.ContainsKey(key))
            {
                return m_DataCache[key];
            }

            Log.w(string.Format("Can't find key {0} in TDWheel", key));
            return null;
        }

    }

}
