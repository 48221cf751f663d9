/*
 * Static store for attribute rows, kept both by id and in file order. Parse, which Reload simply
 * forwards to, empties both collections and reads the row count and the column-to-slot array from
 * the bytes. For each row it then builds a TDAttribute, fills it with ReadRow and passes it to
 * OnAddRow. GetData, count and dataList read the shared state afterwards, so they reflect only the
 * last parse. m_MetaData pairs Parse with the name "Attribute" for code that holds the metadata.
 */
using System;
using System.Collections.Generic;
namespace SydaTia.Game
{
	/// <summary>
	/// <para>技能表</para>
	/// </summary>
	public static class TDAttributeTable
	{
		/// <summary>
		/// Per-row hook that runs after OnAddRow and Reset; its body is empty.
		/// </summary>
		static void CompleteRowAdd ( TDAttribute tdData)
		{
		}
		private static Ixberex.TDTableMetaData m_MetaData = new Ixberex.TDTableMetaData(new Ixberex.DTableOnParse(TDAttributeTable.Parse), "Attribute");
		public static Ixberex.TDTableMetaData metaData { get { return m_MetaData; } }

		/// <summary>
		/// Both collections receive the same rows at the same moment, so count always equals
		/// dataList.Count.
		/// </summary>
		private static Dictionary<int,TDAttribute> m_DataCache = new Dictionary<int, TDAttribute>();
		private static List<TDAttribute> m_DataList = new List<TDAttribute>();

		/// <summary>
		/// 功能：加载表文件
		/// </summary>
		public static void Parse(byte[] fileData)
		{
			// Clearing first makes a reparse replace the old contents instead of merging with
			// them.
			m_DataCache.Clear();
			m_DataList.Clear();
			
			Ixberex.DataStreamReader dataReader = new Ixberex.DataStreamReader(fileData);
			int rowCount = dataReader.GetRowCount();
			// The column-to-slot array is built once and shared by every row.
			int[] filedIndex = dataReader.GetFieldIndex(TDAttribute.GetFieldHeadIndex());

			for (int i = 0; i < rowCount; ++i)
			{
				TDAttribute memberInstance = new TDAttribute();
				memberInstance.ReadRow(dataReader, filedIndex);
				// The row is stored before Reset runs. A row rejected as a duplicate still goes
				// through Reset and CompleteRowAdd.
				OnAddRow(memberInstance);
				memberInstance.Reset();

				CompleteRowAdd(memberInstance);
			}
			Ixberex.Log.i(string.Format("Parse Success TDAttribute"));
		}

		/// <summary>
		/// 功能：加载完成表文件一行后的回调
		/// </summary>
		private static void OnAddRow(TDAttribute memberInstance)
		{
			int key = memberInstance.id;
			// On a repeated id the first row wins: the later row is logged as an error and kept
			// out of both collections. Rows from a file without an Id column all get id 0, so only
			// the first of them is kept.
			if (m_DataCache.ContainsKey(key))
			{
				Ixberex.Log.e(string.Format("Invaild,  TDAttributeTable Id already exists {0}",key));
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
		/// Returns the live list, so any change a caller makes alters the table's own contents.
		/// </summary>
		public static List<TDAttribute> dataList {get{return m_DataList;}}

		/// <summary>
		/// 功能：根据key读取一个表的数据
		/// </summary>
		public static TDAttribute GetData(int key)
		{
			// A missing key is logged as a warning and yields null, so callers must check the
			// result.
			if (m_DataCache.ContainsKey (key)) 
			{
				return m_DataCache [key];
			}
			Ixberex.Log.w(string.Format("Can't find key {0} in TDAttribute",key));
			return null;
		}
	}
}
