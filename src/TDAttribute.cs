/*
 * Holds one row of the attribute table and fills itself from a table stream. GetFieldHeadIndex
 * gives each column header name a fixed slot number from 0 to 7. The loader turns that into a
 * per-column array, and ReadRow walks the columns of the current row, using the array to pick the
 * field and the Read call for each value. Because columns are matched by slot rather than by
 * position, their order in the file does not matter to ReadRow.
 */
using System.Collections.Generic;
namespace SydaTia.Game
{
	/// <summary>
	/// <para>技能表</para>
	/// </summary>
	public class TDAttribute
	{
		public TDAttribute(){}
		/// <summary>
		/// Numeric fields start at 0 and strings at null, and they keep those values for any column
		/// the row does not supply.
		/// </summary>
		EInt m_Id  = 0;
		EInt m_UnlockLevel  = 0;
		EInt m_UnlockStart  = 0;
		EInt m_MaxLevel  = 0;
		string m_AttributeName;
		string m_AttributeIconName;
		string m_Tag;
		string m_EffDesText;

		/// <summary>
		/// Empty body, so the loader's call after each row changes nothing.
		/// </summary>
		public void Reset () {}

		/// <summary>
		/// <para>唯一ID</para>
		/// </summary>
		public int id { get { return m_Id;}}

		/// <summary>
		/// <para>菜名</para>
		/// </summary>
		public string attributeName { get { return m_AttributeName;}}

		/// <summary>
		/// <para>图标名</para>
		/// </summary>
		public string attributeIconName { get { return m_AttributeIconName;}}

		/// <summary>
		/// <para>解锁等级 [0表示通过20级解锁因此需要而外条件确认]</para>
		/// </summary>
		public int unlockLevel { get { return m_UnlockLevel;}}

		/// <summary>
		/// <para>20级解锁的等级时机</para>
		/// </summary>
		public int unlockStart { get { return m_UnlockStart;}}

		/// <summary>
		/// <para>气泡文字</para>
		/// </summary>
		public string tag { get { return m_Tag;}}

		/// <summary>
		/// <para>生效文字描述</para>
		/// </summary>
		public string effDesText { get { return m_EffDesText;}}

		/// <summary>
		/// <para>最大等级</para>
		/// </summary>
		public int maxLevel { get { return m_MaxLevel;}}
		/// <summary>
		/// 功能：一行数据中读取表文件
		/// </summary>
		public void ReadRow(Ixberex.DataStreamReader dataR, int[] filedIndex)
		{
			// Each pass gets the position of the next column in the row, and -1 ends the row.
			// filedIndex is indexed by that position and yields a slot number from
			// GetFieldHeadIndex. For example, a column whose slot is 3 is read with ReadInt into
			// m_UnlockLevel.
			int fieldIndex = 0;
			while((fieldIndex = dataR.MoreFieldOnRow())!=-1)
			{
				// A slot with no matching case assigns nothing to this row.
				switch (filedIndex[fieldIndex])
				{
				case 0:
					m_Id = dataR.ReadInt ();
					break;
				case 1:
					m_AttributeName = dataR.ReadString ();
					break;
				case 2:
					m_AttributeIconName = dataR.ReadString ();
					break;
				case 3:
					m_UnlockLevel = dataR.ReadInt ();
					break;
				case 4:
					m_UnlockStart = dataR.ReadInt ();
					break;
				case 5:
					m_Tag = dataR.ReadString ();
					break;
				case 6:
					m_EffDesText = dataR.ReadString ();
					break;
				case 7:
					m_MaxLevel = dataR.ReadInt ();
					break;
				}
			}
		}

		/// <summary>
		/// These slot numbers must match the case labels in ReadRow, or values land in the wrong
		/// field or go through the wrong Read call. Dictionary.Add throws if the same header is
		/// added twice.
		/// </summary>
		public static Dictionary<string, int> GetFieldHeadIndex()
		{
			Dictionary<string, int> dict = new Dictionary<string, int>(8);
			dict.Add ("Id", 0);
			dict.Add ("AttributeName", 1);
			dict.Add ("AttributeIconName", 2);
			dict.Add ("UnlockLevel", 3);
			dict.Add ("UnlockStart", 4);
			dict.Add ("Tag", 5);
			dict.Add ("EffDesText", 6);
			dict.Add ("MaxLevel", 7);
			return dict;
		}
	}
}
