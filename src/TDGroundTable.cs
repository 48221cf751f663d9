/*
 * Loads the Ground table from raw bytes into a static dictionary keyed by iD and a list in file
 * order, and serves lookups from them. Parse clears the old rows and reads the header map once.
 * For each row it then builds a TDGround, fills it with ReadRow and stores it through OnAddRow,
 * before calling Reset and CompleteRowAdd on it.
 */
using System.Collections.Generic;
using Ixberex;

namespace SydaTia.Game
{
    public static class TDGroundTable
    {
        private static TDTableMetaData m_MetaData = new TDTableMetaData(Parse,"Ground");

        private static Dictionary<int, TDGround> m_DataCache = new Dictionary<int, TDGround>();

        private static List<TDGround> m_DataList = new List<TDGround>();

        private static void CompleteRowAdd(TDGround tdData)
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
            int[] fieldsMap = reader.GetFieldIndex(TDGround.GetFieldHeadIndex());
            for (int index = 0; index < rowCount; index++)
            {            
                TDGround item = new TDGround();
                item.ReadRow(reader, fieldsMap);
                // Reset and CompleteRowAdd run after OnAddRow, including for a row it rejected, so
                // work added there cannot assume the row was stored.
                OnAddRow(item);
                item.Reset();
                CompleteRowAdd(item);
            }
            Log.i(string.Format("Parse Success TDGround"));
        }

        private static void OnAddRow(TDGround memberInstance)
        {
            int tKeyValue = memberInstance.iD;
            if (m_DataCache.ContainsKey(tKeyValue))
            {
                Log.e(string.Format("Invaild,  TDGroundTable Id already exists {0}", tKeyValue));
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
        /// Returns the live list, not a copy; changes made through it alter the table until the
        /// next Parse.
        /// </summary>
        public static List<TDGround> dataList
        {
            get
            {
                return m_DataList;
            }
        }

        /// <summary>
        /// A missing id logs a warning and yields null.
        /// </summary>
        public static TDGround GetData(int key)
        {
            if (m_DataCache.ContainsKey(key))
            {
                return m_DataCache[key];
            }

            Log.w(string.Format("Can't find key {0} in TDGround", key));
            return null;
        }

    }

}
