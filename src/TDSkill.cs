/*
 * Holds one row of the skill table: id, name, image name, unlock level, unlock cost as a string,
 * and integer cooldown and duration. GetFieldHeadIndex fixes slots 0 to 6 for the header names.
 * ReadRow uses the loader's column-to-slot array to send each value of the row into the right
 * field. Only strings and integers appear here, so every slot uses ReadString or ReadInt.
 */
using System.Collections.Generic;
namespace SydaTia.Game
{
	/// <summary>
	/// <para>技能表</para>
	/// </summary>
	public class TDSkill
	{
		public TDSkill(){}
		/// <summary>
		/// Numbers default to 0 and strings to null when their column is missing.
		/// </summary>
		EInt m_Id  = 0;
		EInt m_UnlockLevel  = 0;
		/// <summary>
		/// Cooldown and duration are whole numbers, so fractional seconds cannot be expressed.
		/// </summary>
		EInt m_ColdTime  = 0;
		EInt m_ContinuedTime  = 0;
		string m_SkillName;
		string m_SkillImgName;
		string m_UnlockCost;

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
		/// <para>图片名</para>
		/// </summary>
		public string skillImgName { get { return m_SkillImgName;}}

		/// <summary>
		/// <para>解锁等级</para>
		/// </summary>
		public int unlockLevel { get { return m_UnlockLevel;}}

		/// <summary>
		/// <para>解锁价格</para>
		/// </summary>
		public string unlockCost { get { return m_UnlockCost;}}

		/// <summary>
		/// <para>冷却时间 s</para>
		/// </summary>
		public int coldTime { get { return m_ColdTime;}}

		/// <summary>
		/// <para>持续时间 s</para>
		/// </summary>
		public int continuedTime { get { return m_ContinuedTime;}}
		/// <summary>
		/// 功能：一行数据中读取表文件
		/// </summary>
		public void ReadRow(Ixberex.DataStreamReader dataR, int[] filedIndex)
		{
			// Iterates the row's columns until MoreFieldOnRow gives -1. Slot 4, the unlock cost,
			// is a string, unlike the unlock level in slot 3.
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
					m_SkillImgName = dataR.ReadString ();
					break;
				case 3:
					m_UnlockLevel = dataR.ReadInt ();
					break;
				case 4:
					m_UnlockCost = dataR.ReadString ();
					break;
				case 5:
					m_ColdTime = dataR.ReadInt ();
					break;
				case 6:
					m_ContinuedTime = dataR.ReadInt ();
					break;
				}
			}
		}

		/// <summary>
		/// Slots here and case labels in ReadRow must change together. Adding a header twice
		/// throws.
		/// </summary>
		public static Dictionary<string, int> GetFieldHeadIndex()
		{
			Dictionary<string, int> dict = new Dictionary<string, int>(7);
			dict.Add ("Id", 0);
			dict.Add ("SkillName", 1);
			dict.Add ("SkillImgName", 2);
			dict.Add ("UnlockLevel", 3);
			dict.Add ("UnlockCost", 4);
			dict.Add ("ColdTime", 5);
			dict.Add ("ContinuedTime", 6);
			return dict;
		}
	}
}
