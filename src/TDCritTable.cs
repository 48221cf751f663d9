/*
 * Static store for crit rows of type TDCrit, kept by id and in file order. Parse clears the
 * dictionary and list, gets the row count and a column-to-slot array built from
 * TDCrit.GetFieldHeadIndex, then creates a TDCrit per row, fills it with ReadRow and registers it
 * through OnAddRow. Reload just repeats Parse, and GetData, count and dataList read the result.
 */
using System.Collections.Generic;
namespace SydaTia.Game
{
	/// <summary>
	/// <para>暴击机率</para>
	/// </summary>
	public static class TDCritTable
	{
		/// <summary>
		/// Per-row hook with an empty body, called after Reset.
		/// </summary>
		static void CompleteRowAdd ( TDCrit tdData)
		{
		}
		/// <summary>
		/// Binds Parse to the table name "Crit".
		/// </summary>
		private static Ixberex.TDTableMetaData m_MetaData = new Ixberex.TDTableMetaData(new Ixberex.DTableOnParse(TDCritTable.Parse), "Crit");
		public static Ixberex.TDTableMetaData metaData { get { return m_MetaData; } }

		/// <summary>
		/// Holds the same rows as m_DataList, so the two counts match.
		/// </summary>
		private static Dictionary<int,TDCrit> m_DataCache = new Dictionary<int, TDCrit>();
		private static List<TDCrit> m_DataList = new List<TDCrit>();

		/// <summary>
		/// 功能：加载表文件
		/// </summary>
		public static void Parse(byte[] fileData)
		{
			// Reset both collections so that a reload replaces the earlier data.
			m_DataCache.Clear();
			m_DataList.Clear();
			
			Ixberex.DataStreamReader dataReader = new Ixberex.DataStreamReader(fileData);
			int rowCount = dataReader.GetRowCount();
			// A single slot array serves every row of this parse.
			int[] filedIndex = dataReader.GetFieldIndex(TDCrit.GetFieldHeadIndex());

			for (int i = 0; i < rowCount; ++i)
			{
				TDCrit memberInstance = new TDCrit();
				memberInstance.ReadRow(dataReader, filedIndex);
				// Store the row first, then run Reset and the hook on it.
				OnAddRow(memberInstance);
				memberInstance.Reset();

				CompleteRowAdd(memberInstance);
			}
			Ixberex.Log.i(string.Format("Parse Success TDCrit"));
		}

		/// <summary>
		/// 功能：加载完成表文件一行后的回调
		/// </summary>
		private static void OnAddRow(TDCrit memberInstance)
		{
			int key = memberInstance.id;
			// A duplicate id keeps the first row and logs an error for the later one, which is not
			// stored anywhere.
			if (m_DataCache.ContainsKey(key))
			{
				Ixberex.Log.e(string.Format("Invaild,  TDCritTable Id already exists {0}",key));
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
		/// Callers get the live list, and changing it changes the table.
		/// </summary>
		public static List<TDCrit> dataList {get{return m_DataList;}}

		/// <summary>
		/// 功能：根据key读取一个表的数据
		/// </summary>
		public static TDCrit GetData(int key)
		{
			// Returns null with a warning when the id was never loaded.
			if (m_DataCache.ContainsKey (key)) 
			{
				return m_DataCache [key];
			}
			Ixberex.Log.w(string.Format("Can't find key {0} in TDCrit",key));
			return null;
		}
	}
}
