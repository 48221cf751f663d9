/*
 * Loads the tables once, when the module awakes, in the order TDTableConfig.preLoadTableList gives
 * them. Each table's file is read from Resources as a TextAsset, and its raw bytes go to that
 * table's onParse callback. A missing file is only logged, so isTableLoadFinish still turns true
 * after the loop even when some tables did not load.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Ixberex
{
    /// <summary>
    /// Loads every table that TDTableConfig lists from Resources/Table/&lt;tableName&gt; and hands
    /// the file content to the table's parse callback.
    /// </summary>
    public class TableModule : AbstractModule
    {
        private const string TABLE_FOLDER = "Table/";

        private bool m_IsTableLoadFinish = false;

        public bool isTableLoadFinish
        {
            get { return m_IsTableLoadFinish; }
        }

        protected override void OnComAwake()
        {
            List<TDTableMetaData> tables = TDTableConfig.preLoadTableList;
            for (int i = 0; i < tables.Count; i++)
            {
                LoadTable(tables[i]);
            }
            m_IsTableLoadFinish = true;
        }

        private void LoadTable(TDTableMetaData metaData)
        {
            // For the table name Purchase this loads Resources/Table/Purchase; Resources.Load
            // takes the path without its file extension.
            TextAsset asset = Resources.Load<TextAsset>(TABLE_FOLDER + metaData.tableName);
            if (asset == null)
            {
                Log.e("Table file not found: " + metaData.tableName);
                return;
            }
            metaData.onParse(asset.bytes);
            Log.i("Table loaded: " + metaData.tableName);
        }
    }
}
