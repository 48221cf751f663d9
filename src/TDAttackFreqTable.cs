/*
 * A static lookup for AttackFreq rows. Parse turns raw file bytes into TDAttackFreq objects and
 * keeps each one in both an id dictionary and an ordered list. Reload parses again and replaces
 * what was there. metaData passes Parse to the table loader under the name "AttackFreq".
 */
using System.Collections.Generic;

using Ixberex;

namespace SydaTia.Game
{
	public static class TDAttackFreqTable
	{
		/// <summary>
		/// Static initializers run in source order, so this delegate has to be set before
		/// m_MetaData is built from it.
		/// </summary>
		static DTableOnParse s_OnParse = Parse;

		static TDTableMetaData m_MetaData = new TDTableMetaData(s_OnParse, "AttackFreq");

		public static TDTableMetaData metaData
		{
			get
			{
				return m_MetaData;
			}
		}

		static Dictionary<int, TDAttackFreq> m_DataCache = new Dictionary<int, TDAttackFreq>();
		static List<TDAttackFreq> m_DataList = new List<TDAttackFreq>();

		static void CompleteRowAdd (TDAttackFreq tdData)
		{
		}

		public static void Parse (byte[] fileData)
		{
			// Clearing both collections first means a reload replaces the old data instead of
			// adding to it.
			m_DataCache.Clear();
			m_DataList.Clear();

			var dataR = new DataStreamReader(fileData);
			int rowNum = dataR.GetRowCount ();

			int[] fieldIndex = dataR.GetFieldIndex(TDAttackFreq.GetFieldHeadIndex());

			for(int rowIndex=0; rowIndex<rowNum; rowIndex++)
			{
				var memberInstance = new TDAttackFreq();
				memberInstance.ReadRow(dataR, fieldIndex);
				// OnAddRow runs before Reset and CompleteRowAdd, so the row is stored even though
				// both of these are empty.
				OnAddRow(memberInstance);
				memberInstance.Reset();
				CompleteRowAdd(memberInstance);
			}
			Log.i(string.Format("Parse Success TDAttackFreq"));
		}

		static void OnAddRow (TDAttackFreq memberInstance)
		{
			int id = memberInstance.id;
			// If an id appears twice, the first row is kept and the later one is logged and
			// dropped from both collections.
			if (m_DataCache.ContainsKey(id))
			{
				Log.e(string.Format("Invaild,  TDAttackFreqTable Id already exists {0}", id));
				return;
			}
			m_DataCache.Add(id, memberInstance);
			m_DataList.Add(memberInstance);
		}

		public static void Reload (byte[] fileData)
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

		public static List<TDAttackFreq> dataList
		{
			get
			{
				// This is the live list, in file order, so changes made by a caller affect the
				// table.
				return m_DataList;
			}
		}

		public static TDAttackFreq GetData (int key)
		{
			// A missing key logs a warning and returns null, so callers must check for null.
			if (!m_DataCache.ContainsKey(key))
			{
				Log.w(string.Format("Can't find key {0} in TDAttackFreq", key));
				return null;
			}

			return m_DataCache[key]; 
		}
	}
}
