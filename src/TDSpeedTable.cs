/*
 * Static store for speed upgrade rows, kept by id and in file order. Parse clears both collections
 * and reads the row count and column-to-slot array. It then builds one TDSpeed per row and
 * registers it through OnAddRow. Reload calls Parse, and GetData, count and dataList reflect the
 * latest parse.
 */
using System.Collections.Generic;
namespace SydaTia.Game
{
	/// <summary>
	/// <para>速度升级</para>
	/// </summary>
	public static class TDSpeedTable
	{
		/// <summary>
		/// Per-row hook with an empty body, run after Reset.
		/// </summary>
		static void CompleteRowAdd ( TDSpeed tdData)
		{
		}
		/// <summary>
		/// Associates Parse with the table name "Speed".
		/// </summary>
		private static Ixberex.TDTableMetaData m_MetaData = new Ixberex.TDTableMetaData(new Ixberex.DTableOnParse(TDSpeedTable.Parse), "Speed");
		public static Ixberex.TDTableMetaData metaData { get { return m_MetaData; } }

		/// <summary>
		/// Holds the same rows as m_DataList, so both always have the same count.
		/// </summary>
		private static Dictionary<int,TDSpeed> m_DataCache = new Dictionary<int, TDSpeed>();
		private static List<TDSpeed> m_DataList = new List<TDSpeed>();

		/// <summary>
		/// 功能：加载表文件
		/// </summary>
		public static void Parse(byte[] fileData)
		{
			// A reload starts from empty collections, so no old rows remain.
			m_DataCache.Clear();
			m_DataList.Clear();
			
			Ixberex.DataStreamReader dataReader = new Ixberex.DataStreamReader(fileData);
			int rowCount = dataReader.GetRowCount();
			// One slot array for the whole parse.
			int[] filedIndex = dataReader.GetFieldIndex(TDSpeed.GetFieldHeadIndex());

			for (int i = 0; i < rowCount; ++i)
			{
				TDSpeed memberInstance = new TDSpeed();
				memberInstance.ReadRow(dataReader, filedIndex);
				// Register first; Reset and the hook come after.
				OnAddRow(memberInstance);
				memberInstance.Reset();

				CompleteRowAdd(memberInstance);
			}
			Ixberex.Log.i(string.Format("Parse Success TDSpeed"));
		}

		/// <summary>
		/// 功能：加载完成表文件一行后的回调
		/// </summary>
		private static void OnAddRow(TDSpeed memberInstance)
		{
			int key = memberInstance.id;
			// A duplicate id keeps the earlier row, and the later one is logged and skipped.
			if (m_DataCache.ContainsKey(key))
			{
				Ixberex.Log.e(string.Format("Invaild,  TDSpeedTable Id already exists {0}",key));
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
		/// Returns the internal list itself.
		/// </summary>
		public static List<TDSpeed> dataList {get{return m_DataList;}}

		/// <summary>
		/// 功能：根据key读取一个表的数据
		/// </summary>
		public static TDSpeed GetData(int key)
		{
			// Gives null plus a warning when no row has this id.
			if (m_DataCache.ContainsKey (key)) 
			{
				return m_DataCache [key];
			}
			Ixberex.Log.w(string.Format("Can't find key {0} in TDSpeed",key));
			return null;
		}
	}
}
