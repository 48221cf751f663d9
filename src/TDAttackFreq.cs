/*
 * Holds one row of the attack-frequency skill table. GetFieldHeadIndex gives each column name a
 * field number. The reader turns these into a per-column array, and ReadRow uses it to read each
 * cell into the right member. Numbers are kept as EInt or EFloat and come out as int or float
 * through the getters.
 */
using System;
using System.Collections.Generic;

using Ixberex;

namespace SydaTia.Game
{
	public class TDAttackFreq
	{
		private EInt m_Id = 0;
		public int id
		{
			get
			{
				return m_Id;
			}
		}
		private string m_SkillName;
		public string skillName
		{
			get
			{
				return m_SkillName;
			}
		}
		private EInt m_UnlockLevel = 0;
		public int unlockLevel
		{
			get
			{
				return m_UnlockLevel;
			}
		}
		private string m_UnlockCost;
		public string unlockCost
		{
			get
			{
				return m_UnlockCost;
			}
		}
		private EFloat m_Effect = 0;
		public float effect
		{
			get
			{
				return m_Effect;
			}
		}
		/// <summary>
		/// The Text column is read as a float, not a string.
		/// </summary>
		private EFloat m_Text = 0;
		public float text
		{
			get
			{
				return m_Text;
			}
		}
		private EInt m_Type = 0;
		public int type
		{
			get
			{
				return m_Type;
			}
		}
		public void Reset ()
		{
		}

		/// <summary>
		/// These names must match the header row, and the numbers must match the cases in ReadRow.
		/// </summary>
		static public Dictionary<string, int> GetFieldHeadIndex ()
		{
			var dict = new Dictionary<string, int>(7);
			dict.Add("Id", 0);
			dict.Add("SkillName", 1);
			dict.Add("UnlockLevel", 2);
			dict.Add("UnlockCost", 3);
			dict.Add("Effect", 4);
			dict.Add("Text", 5);
			dict.Add("Type", 6);
			return dict;
		}

		public	void ReadRow(DataStreamReader dataR, int[] filedIndex)
		{
			// For example, if the file's third column is headed Effect, filedIndex[2] is 4 and
			// that cell is read with ReadFloat into m_Effect.
			for (int fieldIndex = dataR.MoreFieldOnRow(); fieldIndex >= 0; fieldIndex = dataR.MoreFieldOnRow()) 
			{
				switch(filedIndex[fieldIndex])
				{
				case 0:
					m_Id = dataR.ReadInt();
					break;
				case 1:
					m_SkillName = dataR.ReadString();
					break;
				case 2:
					m_UnlockLevel = dataR.ReadInt();
					break;
				case 3:
					m_UnlockCost = dataR.ReadString();
					break;
				case 4:
					m_Effect = dataR.ReadFloat();
					break;
				case 5:
					m_Text = dataR.ReadFloat();
					break;
				case 6:
					m_Type = dataR.ReadInt();
					break;
				default:
					break;
				}
			}
		}
	}
}
