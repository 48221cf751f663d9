/*
 * Static store for income upgrade rows, indexed by id and listed in file order. Parse empties both
 * collections and gets the row count and the column-to-slot array. It then creates one TDIncome
 * per row, fills it and registers it through OnAddRow. Reload forwards to Parse, and GetData,
 * count and dataList expose the result of the last parse.
 */
using System.Collections.Generic;
namespace SydaTia.Game
{
	/// <summary>
	/// <para>收入升级表</para>
	/// </summary>
	public static class TDIncomeTable
	{
		/// <summary>
		/// Called after each row's Reset; it has an empty body.
		/// </summary>
		static void CompleteRowAdd ( TDIncome tdData)
		{
		}
		/// <summary>
		/// Ties Parse to the table name "Income".
		/// </summary>
		private static Ixberex.TDTableMetaData m_MetaData = new Ixberex.TDTableMetaData(new Ixberex.DTableOnParse(TDIncomeTable.Parse), "Income");
		public static Ixberex.TDTableMetaData metaData { get { return m_MetaData; } }

		/// <summary>
		/// Always updated together with m_DataList in OnAddRow.
		/// </summary>
		private static Dictionary<int,TDIncome> m_DataCache = new Dictionary<int, TDIncome>();
		private static List<TDIncome> m_DataList = new List<TDIncome>();

		/// <summary>
		/// 功能：加载表文件
		/// </summary>
		public static void Parse(byte[] fileData)
		{
			// Emptying first keeps rows from an earlier parse from surviving a reload.
			m_DataCache.Clear();
			m_DataList.Clear();
			
			Ixberex.DataStreamReader dataReader = new Ixberex.DataStreamReader(fileData);
			int rowCount = dataReader.GetRowCount();
			// Built once per parse and reused for every row.
			int[] filedIndex = dataReader.GetFieldIndex(TDIncome.GetFieldHeadIndex());

			for (int i = 0; i < rowCount; ++i)
			{
				TDIncome memberInstance = new TDIncome();
				memberInstance.ReadRow(dataReader, filedIndex);
				// The row is registered before Reset and the hook run.
				OnAddRow(memberInstance);
				memberInstance.Reset();

				CompleteRowAdd(memberInstance);
			}
			Ixberex.Log.i(string.Format("Parse Success TDIncome"));
		}

		/// <summary>
		/// 功能：加载完成表文件一行后的回调
		/// </summary>
		private static void OnAddRow(TDIncome memberInstance)
		{
			int key = memberInstance.id;
			// Keeps the first row with a given id. A later duplicate is logged as an error and
			// skipped.
			if (m_DataCache.ContainsKey(key))
			{
				Ixberex.Log.e(string.Format("Invaild,  TDIncomeTable Id already exists {0}",key));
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
		/// Hands out the internal list, not a copy.
		/// </summary>
		public static List<TDIncome> dataList {get{return m_DataList;}}

		/// <summary>
		/// 功能：根据key读取一个表的数据
		/// </summary>
		public static TDIncome GetData(int key)
		{
			// A missing id produces a warning and a null result.
			if (m_DataCache.ContainsKey (key)) 
			{
				return m_DataCache [key];
			}
			Ixberex.Log.w(string.Format("Can't find key {0} in TDIncome",key));
			return null;
		}
	}
}
