/*
 * Holds one row of the achievement-type table, an id and a process string, read column by column
 * from a data stream.
 */
using System.Collections.Generic;

using Ixberex;

namespace SydaTia.Game
{
	public class TDAchievementType
	{
		private EInt m_Id = 0;
		public int id
		{
			get
			{
				return m_Id;
			}
		}
		private string m_Process;
		public string process
		{
			get
			{
				return m_Process;
			}
		}
		public void Reset ()
		{
		}

		/// <summary>
		/// The numbers in this dictionary are the case labels that ReadRow switches on.
		/// </summary>
		static public Dictionary<string, int> GetFieldHeadIndex ()
		{
			var dict = new Dictionary<string, int>(2);
			dict.Add("Id", 0);
			dict.Add("Process", 1);
			return dict;
		}

		public	void ReadRow(DataStreamReader dataR, int[] filedIndex)
		{
			// The loop ends when MoreFieldOnRow returns a negative value. Each column position
			// goes through filedIndex to a field number.
			for (int fieldIndex = dataR.MoreFieldOnRow(); fieldIndex >= 0; fieldIndex = dataR.MoreFieldOnRow()) 
			{
				switch(filedIndex[fieldIndex])
				{
				case 0:
					m_Id = dataR.ReadInt();
					break;
				case 1:
					m_Process = dataR.ReadString();
					break;
				// A column number that doesn't match any field leaves every member unchanged.
				default:
					break;
				}
			}
		}
	}
}
