/*
 * Holds one row of the income upgrade table, with an id, a name, an unlock level and an unlock
 * cost. It also carries a float bonus coefficient, a description text and an integer type.
 * GetFieldHeadIndex maps header names to slots 0 to 6, and ReadRow uses the loader's
 * column-to-slot array to store each value of the current row. The unlock cost is kept as a
 * string, so it is not parsed into a number here.
 */
using System;
using System.Collections.Generic;
namespace SydaTia.Game
{
	/// <summary>
	/// <para>收入升级表</para>
	/// </summary>
	public class TDIncome
	{
		public TDIncome(){}
		/// <summary>
		/// Missing columns leave 0, 0f or null.
		/// </summary>
		EInt m_Id  = 0;
		EInt m_UnlockLevel  = 0;
		/// <summary>
		/// The only non-integer numeric field; it is read with ReadFloat.
		/// </summary>
		EFloat m_Effect  = 0f;
		EInt m_Type  = 0;
		string m_SkillName;
		string m_UnlockCost;
		string m_Text;

		public void Reset () {}

		/// <summary>
		/// <para>唯一ID</para>
		/// </summary>
		public int id { get { return m_Id;}}

		/// <summary>
		/// <para>菜名</para>
		/// </summary>
		public string skillName { get { return m_SkillName;}}

		/// <summary>
		/// <para>解锁等级</para>
		/// </summary>
		public int unlockLevel { get { return m_UnlockLevel;}}

		/// <summary>
		/// <para>解锁价格</para>
		/// </summary>
		public string unlockCost { get { return m_UnlockCost;}}

		/// <summary>
		/// <para>加成系数</para>
		/// </summary>
		public float effect { get { return m_Effect;}}

		/// <summary>
		/// <para>解锁描述</para>
		/// </summary>
		public string text { get { return m_Text;}}

		/// <summary>
		/// <para>增幅类型</para>
		/// </summary>
		public int type { get { return m_Type;}}
		/// <summary>
		/// 功能：一行数据中读取表文件
		/// </summary>
		public void ReadRow(Ixberex.DataStreamReader dataR, int[] filedIndex)
		{
			// The loop ends when MoreFieldOnRow returns -1. Each slot's Read call has to match how
			// that column is stored, for example slot 4 with ReadFloat and slot 3 with ReadString.
			int fieldIndex = 0;
			while((fieldIndex = dataR.MoreFieldOnRow())!=-1)
			{
				switch (filedIndex[fieldIndex])
				{
				case 0:
					m_Id = dataR.ReadInt ();
					break;
				case 1:
					m_SkillName = dataR.ReadString ();
					break;
				case 2:
					m_UnlockLevel = dataR.ReadInt ();
					break;
				case 3:
					m_UnlockCost = dataR.ReadString ();
					break;
				case 4:
					m_Effect = dataR.ReadFloat ();
					break;
				case 5:
					m_Text = dataR.ReadString ();
					break;
				case 6:
					m_Type = dataR.ReadInt ();
					break;
				}
			}
		}

		/// <summary>
		/// The slot numbers must stay aligned with the case labels in ReadRow. A duplicate header
		/// name would make Add throw.
		/// </summary>
		public static Dictionary<string, int> GetFieldHeadIndex()
		{
			Dictionary<string, int> dict = new Dictionary<string, int>(7);
			dict.Add ("Id", 0);
			dict.Add ("SkillName", 1);
			dict.Add ("UnlockLevel", 2);
			dict.Add ("UnlockCost", 3);
			dict.Add ("Effect", 4);
			dict.Add ("Text", 5);
			dict.Add ("Type", 6);
			return dict;
		}
	}
}
