/*
 * Static store for player experience rows, kept in a dictionary by id and in a list in file order.
 * Parse clears both, reads the row count and column-to-slot array, then builds and registers one
 * TDPlayerExp per row. Reload is just Parse again. GetData, count and dataList return data from
 * the most recent parse only.
 */
using System.Collections.Generic;
namespace SydaTia.Game
{
	public static class TDPlayerExpTable
	{
		/// <summary>
		/// Runs after Reset for every row; its body is empty.
		/// </summary>
		static void CompleteRowAdd ( TDPlayerExp tdData)
		{
		}
		/// <summary>
		/// Connects Parse with the table name "PlayerExp".
		/// </summary>
		private static Ixberex.TDTableMetaData m_MetaData = new Ixberex.TDTableMetaData(new Ixberex.DTableOnParse(TDPlayerExpTable.Parse), "PlayerExp");
		public static Ixberex.TDTableMetaData metaData { get { return m_MetaData; } }

		/// <summary>
		/// Holds exactly the rows in m_DataList, keyed by id.
		/// </summary>
		private static Dictionary<int,TDPlayerExp> m_DataCache = new Dictionary<int, TDPlayerExp>();
		private static List<TDPlayerExp> m_DataList = new List<TDPlayerExp>();

		/// <summary>
		/// 功能：加载表文件
		/// </summary>
		public static void Parse(byte[] fileData)
		{
			// Clearing makes a reload replace, not extend, the loaded rows.
			m_DataCache.Clear();
			m_DataList.Clear();
			
			Ixberex.DataStreamReader dataReader = new Ixberex.DataStreamReader(fileData);
			int rowCount = dataReader.GetRowCount();
			// Shared by all rows read in this call.
			int[] filedIndex = dataReader.GetFieldIndex(TDPlayerExp.GetFieldHeadIndex());

			for (int i = 0; i < rowCount; ++i)
			{
				TDPlayerExp memberInstance = new TDPlayerExp();
				memberInstance.ReadRow(dataReader, filedIndex);
				// Stored first; Reset and the hook follow.
				OnAddRow(memberInstance);
				memberInstance.Reset();

				CompleteRowAdd(memberInstance);
			}
			Ixberex.Log.i(string.Format("Parse Success TDPlayerExp"));
		}

		/// <summary>
		/// 功能：加载完成表文件一行后的回调
		/// </summary>
		private static void OnAddRow(TDPlayerExp memberInstance)
		{
			int key = memberInstance.id;
			// If the id is already present, the existing row stays and the new one is logged and
			// discarded.
			if (m_DataCache.ContainsKey(key))
			{
				Ixberex.Log.e(string.Format("Invaild,  TDPlayerExpTable Id already exists {0}",key));
				return;
			}
			m_DataCache.Add(key,memberInstance);
			m_DataList.Add(memberInstance);
		}

		public static void Reload(byte[] fileData) 
		{
			Parse(fileData);
		}

		public static int count { get { return m_DataCache.Count;}}
		/// <summary>
		/// The returned list is the table's own storage.
		/// </summary>
		public static List<TDPlayerExp> dataList {get{return m_DataList;}}

		/// <summary>
		/// 功能：根据key读取一个表的数据
		/// </summary>
		public static TDPlayerExp GetData(int key)
		{
			// Yields null and logs a warning for an unknown id.
			if (m_DataCache.ContainsKey (key)) 
			{
				return m_DataCache [key];
			}
			Ixberex.Log.w(string.Format("Can't find key {0} in TDPlayerExp",key));
			return null;
		}
	}
}
