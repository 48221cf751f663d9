/*
 * Static store for skill rows, kept by id and in file order. Parse empties both collections and
 * gets the row count and column-to-slot array from the bytes. It then creates, fills and registers
 * a TDSkill for each row. Reload delegates entirely to Parse, and GetData, count and dataList read
 * what the last parse stored.
 */
using System.Collections.Generic;
namespace SydaTia.Game
{
	/// <summary>
	/// <para>技能表</para>
	/// </summary>
	public static class TDSkillTable
	{
		/// <summary>
		/// Empty per-row hook, called after Reset.
		/// </summary>
		static void CompleteRowAdd ( TDSkill tdData)
		{
		}
		/// <summary>
		/// Pairs Parse with the table name "Skill".
		/// </summary>
		private static Ixberex.TDTableMetaData m_MetaData = new Ixberex.TDTableMetaData(new Ixberex.DTableOnParse(TDSkillTable.Parse), "Skill");
		public static Ixberex.TDTableMetaData metaData { get { return m_MetaData; } }

		/// <summary>
		/// Kept in step with m_DataList by OnAddRow.
		/// </summary>
		private static Dictionary<int,TDSkill> m_DataCache = new Dictionary<int, TDSkill>();
		private static List<TDSkill> m_DataList = new List<TDSkill>();

		/// <summary>
		/// 功能：加载表文件
		/// </summary>
		public static void Parse(byte[] fileData)
		{
			// Makes each parse start from empty collections.
			m_DataCache.Clear();
			m_DataList.Clear();
			
			Ixberex.DataStreamReader dataReader = new Ixberex.DataStreamReader(fileData);
			int rowCount = dataReader.GetRowCount();
			// Computed once and reused for all rows.
			int[] filedIndex = dataReader.GetFieldIndex(TDSkill.GetFieldHeadIndex());

			for (int i = 0; i < rowCount; ++i)
			{
				TDSkill memberInstance = new TDSkill();
				memberInstance.ReadRow(dataReader, filedIndex);
				// The row is stored, then Reset, then passed to the hook.
				OnAddRow(memberInstance);
				memberInstance.Reset();

				CompleteRowAdd(memberInstance);
			}
			Ixberex.Log.i(string.Format("Parse Success TDSkill"));
		}

		/// <summary>
		/// 功能：加载完成表文件一行后的回调
		/// </summary>
		private static void OnAddRow(TDSkill memberInstance)
		{
			int key = memberInstance.id;
			// A repeated id leaves the first row in place; the newcomer is logged as an error and
			// not stored.
			if (m_DataCache.ContainsKey(key))
			{
				Ixberex.Log.e(string.Format("Invaild,  TDSkillTable Id already exists {0}",key));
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
		/// Exposes the live list used internally.
		/// </summary>
		public static List<TDSkill> dataList {get{return m_DataList;}}

		/// <summary>
		/// 功能：根据key读取一个表的数据
		/// </summary>
		public static TDSkill GetData(int key)
		{
			// Returns null after logging a warning when the id is absent.
			if (m_DataCache.ContainsKey (key)) 
			{
				return m_DataCache [key];
			}
			Ixberex.Log.w(string.Format("Can't find key {0} in TDSkill",key));
			return null;
		}
	}
}
