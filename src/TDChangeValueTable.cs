/*
 * Static store for reward-option rows, indexed by id in m_DataCache and in file order in
 * m_DataList. Parse empties both, asks the reader for the row count and the column-to-slot array,
 * then builds, fills and registers one TDChangeValue per row. Reload only calls Parse. Lookups
 * through GetData, count and dataList see whatever the latest parse left.
 */
using System.Collections.Generic;
namespace SydaTia.Game
{
	/// <summary>
	/// <para>奖励选项与参数修改表</para>
	/// </summary>
	public static class TDChangeValueTable
	{
		/// <summary>
		/// Runs once per row after Reset; it has an empty body.
		/// </summary>
		static void CompleteRowAdd ( TDChangeValue tdData)
		{
		}
		/// <summary>
		/// Links the Parse delegate with the table name "ChangeValue".
		/// </summary>
		private static Ixberex.TDTableMetaData m_MetaData = new Ixberex.TDTableMetaData(new Ixberex.DTableOnParse(TDChangeValueTable.Parse), "ChangeValue");
		public static Ixberex.TDTableMetaData metaData { get { return m_MetaData; } }

		/// <summary>
		/// Filled only by OnAddRow, always alongside m_DataList.
		/// </summary>
		private static Dictionary<int,TDChangeValue> m_DataCache = new Dictionary<int, TDChangeValue>();
		private static List<TDChangeValue> m_DataList = new List<TDChangeValue>();

		/// <summary>
		/// 功能：加载表文件
		/// </summary>
		public static void Parse(byte[] fileData)
		{
			// Without these clears a second Parse would hit every old id as a duplicate and keep
			// the stale rows.
			m_DataCache.Clear();
			m_DataList.Clear();
			
			Ixberex.DataStreamReader dataReader = new Ixberex.DataStreamReader(fileData);
			int rowCount = dataReader.GetRowCount();
			// Computed once per parse, because the header does not change between rows.
			int[] filedIndex = dataReader.GetFieldIndex(TDChangeValue.GetFieldHeadIndex());

			for (int i = 0; i < rowCount; ++i)
			{
				TDChangeValue memberInstance = new TDChangeValue();
				memberInstance.ReadRow(dataReader, filedIndex);
				// Registration comes before Reset and the per-row hook.
				OnAddRow(memberInstance);
				memberInstance.Reset();

				CompleteRowAdd(memberInstance);
			}
			Ixberex.Log.i(string.Format("Parse Success TDChangeValue"));
		}

		/// <summary>
		/// 功能：加载完成表文件一行后的回调
		/// </summary>
		private static void OnAddRow(TDChangeValue memberInstance)
		{
			int key = memberInstance.id;
			// The earlier row with the same id stays. The later one is logged and dropped from
			// both the dictionary and the list.
			if (m_DataCache.ContainsKey(key))
			{
				Ixberex.Log.e(string.Format("Invaild,  TDChangeValueTable Id already exists {0}",key));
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
		/// Exposes the internal list itself rather than a copy.
		/// </summary>
		public static List<TDChangeValue> dataList {get{return m_DataList;}}

		/// <summary>
		/// 功能：根据key读取一个表的数据
		/// </summary>
		public static TDChangeValue GetData(int key)
		{
			// An unknown key logs a warning and returns null.
			if (m_DataCache.ContainsKey (key)) 
			{
				return m_DataCache [key];
			}
			Ixberex.Log.w(string.Format("Can't find key {0} in TDChangeValue",key));
			return null;
		}
	}
}
