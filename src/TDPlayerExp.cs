/*
 * Holds one row of the player experience table, with an id, a level name, an image name and the
 * upgrade experience. It also carries a reward type and a weapon id. GetFieldHeadIndex maps header
 * names to slots 0 to 5, and ReadRow follows the loader's column-to-slot array to fill the fields
 * of the current row. The upgrade experience is kept as a string rather than a number.
 */
using System.Collections.Generic;
namespace SydaTia.Game
{
	public class TDPlayerExp
	{
		public TDPlayerExp(){}
		/// <summary>
		/// Unsupplied columns leave 0 or null.
		/// </summary>
		EInt m_Id  = 0;
		EInt m_RewardType  = 0;
		EInt m_WeaponId  = 0;
		string m_LevelName;
		string m_SkillImgName;
		string m_UpgradeExp;

		public void Reset () {}

		/// <summary>
		/// <para>唯一ID</para>
		/// </summary>
		public int id { get { return m_Id;}}

		/// <summary>
		/// <para>菜名</para>
		/// </summary>
		public string levelName { get { return m_LevelName;}}

		/// <summary>
		/// <para>图片名（icon）</para>
		/// </summary>
		public string skillImgName { get { return m_SkillImgName;}}

		/// <summary>
		/// <para>升级所需经验值 等级提升扣经验</para>
		/// </summary>
		public string upgradeExp { get { return m_UpgradeExp;}}

		/// <summary>
		/// <para>X-技能</para>
		/// </summary>
		public int rewardType { get { return m_RewardType;}}

		/// <summary>
		/// <para>模型id</para>
		/// </summary>
		public int weaponId { get { return m_WeaponId;}}
		/// <summary>
		/// 功能：一行数据中读取表文件
		/// </summary>
		public void ReadRow(Ixberex.DataStreamReader dataR, int[] filedIndex)
		{
			// Slots 1 to 3 are read as strings and slots 0, 4 and 5 as integers, until
			// MoreFieldOnRow returns -1.
			int fieldIndex = 0;
			while((fieldIndex = dataR.MoreFieldOnRow())!=-1)
			{
				switch (filedIndex[fieldIndex])
				{
				case 0:
					m_Id = dataR.ReadInt ();
					break;
				case 1:
					m_LevelName = dataR.ReadString ();
					break;
				case 2:
					m_SkillImgName = dataR.ReadString ();
					break;
				case 3:
					m_UpgradeExp = dataR.ReadString ();
					break;
				case 4:
					m_RewardType = dataR.ReadInt ();
					break;
				case 5:
					m_WeaponId = dataR.ReadInt ();
					break;
				}
			}
		}

		/// <summary>
		/// These slot numbers must keep matching the case labels in ReadRow.
		/// </summary>
		public static Dictionary<string, int> GetFieldHeadIndex()
		{
			Dictionary<string, int> dict = new Dictionary<string, int>(6);
			dict.Add ("Id", 0);
			dict.Add ("LevelName", 1);
			dict.Add ("SkillImgName", 2);
			dict.Add ("UpgradeExp", 3);
			dict.Add ("RewardType", 4);
			dict.Add ("WeaponId", 5);
			return dict;
		}
	}
}
