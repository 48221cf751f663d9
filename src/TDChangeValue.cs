/*
 * Holds one row of the reward-option table: an integer id, a reward-option string and an integer
 * coefficient. GetFieldHeadIndex assigns slots 0 to 2 by header name. ReadRow uses the loader's
 * column-to-slot array to place each value of the current row.
 */
using System.Collections.Generic;
namespace SydaTia.Game
{
	/// <summary>
	/// <para>奖励选项与参数修改表</para>
	/// </summary>
	public class TDChangeValue
	{
		public TDChangeValue(){}
		/// <summary>
		/// A column that is absent from the file leaves 0 here, or null for the string.
		/// </summary>
		EInt m_Id  = 0;
		EInt m_Coefficientvalue  = 0;
		string m_Rewardoption;

		public void Reset () {}

		/// <summary>
		/// <para>唯一ID</para>
		/// </summary>
		public int id { get { return m_Id;}}

		/// <summary>
		/// <para>奖励选项</para>
		/// </summary>
		public string rewardoption { get { return m_Rewardoption;}}

		/// <summary>
		/// <para>系数值</para>
		/// </summary>
		public int coefficientvalue { get { return m_Coefficientvalue;}}
		/// <summary>
		/// 功能：一行数据中读取表文件
		/// </summary>
		public void ReadRow(Ixberex.DataStreamReader dataR, int[] filedIndex)
		{
			// MoreFieldOnRow gives the next column position, or -1 at the row's end. Slot 1 is
			// read as a string, and slots 0 and 2 as integers.
			int fieldIndex = 0;
			while((fieldIndex = dataR.MoreFieldOnRow())!=-1)
			{
				switch (filedIndex[fieldIndex])
				{
				case 0:
					m_Id = dataR.ReadInt ();
					break;
				case 1:
					m_Rewardoption = dataR.ReadString ();
					break;
				case 2:
					m_Coefficientvalue = dataR.ReadInt ();
					break;
				}
			}
		}

		/// <summary>
		/// Keep these slots in step with the case labels in ReadRow.
		/// </summary>
		public static Dictionary<string, int> GetFieldHeadIndex()
		{
			Dictionary<string, int> dict = new Dictionary<string, int>(3);
			dict.Add ("Id", 0);
			dict.Add ("Rewardoption", 1);
			dict.Add ("Coefficientvalue", 2);
			return dict;
		}
	}
}
