/*
 * Holds one row of a data table: level, value, ground, cost and description. GetFieldHeadIndex
 * maps header names to slot numbers 0 to 4. ReadRow switches on those slots through the filedIndex
 * array it is given, so each column is stored in the matching field.
 */
using UnityEngine;
using System.Collections.Generic;

namespace SydaTia.Game
{
    public class TDValue
    {
        private string m_Value;

        private string m_Cost;

        private string m_Dsc;

        /// <summary>
        /// Level and ground use EInt, which converts from and to int implicitly, as the zero
        /// initializers and the int getters show.
        /// </summary>
        private EInt m_Level = 0;

        private EInt m_Ground = 0;

        /// <summary>
        /// Reset has an empty body, so calling it after a row is read leaves the row unchanged.
        /// </summary>
        public void Reset()
        {
        }

        public int level
        {
            get
            {
                return m_Level;
            }
        }

        public string value
        {
            get
            {
                return m_Value;
            }
        }

        public int ground
        {
            get
            {
                return m_Ground;
            }
        }

        public string cost
        {
            get
            {
                return m_Cost;
            }
        }

        public string dsc
        {
            get
            {
                return m_Dsc;
            }
        }

        /// <summary>
        /// Loops until MoreFieldOnRow returns -1. Each reported position is looked up in
        /// filedIndex, and the value is read with the reader call for that slot. For example, with
        /// filedIndex {4, 0}, position 1 is read as the level and position 0 as the description.
        /// filedIndex must therefore cover every position the reader reports.
        /// </summary>
        public void ReadRow(Ixberex.DataStreamReader dataR, int[] filedIndex)
        {
            int idx = -1;
            for (;;)
            {
                idx = dataR.MoreFieldOnRow();
                if (-1 == idx)
                    break;
                switch (filedIndex[idx])
                {
                    case 0:
                        {
                            m_Level = dataR.ReadInt();
                        }
                        break;
                    case 1:
                        {
                            m_Value = dataR.ReadString();
                        }
                        break;
                    case 2:
                        {
                            m_Ground = dataR.ReadInt();
                        }
                        break;
                    case 3:
                        {
                            m_Cost = dataR.ReadString();
                        }
                        break;
                    case 4:
                        {
                            m_Dsc = dataR.ReadString();
                        }
                        break;
                    // Slots outside 0 to 4 get no read call and leave every field as it was.
                    default:
                        break;
                }
            }
        }
        /// <summary>
        /// Keys are exact, case-sensitive header names. The capacity of 5 matches the five entries,
        /// and Add would throw on a duplicate name.
        /// </summary>
        public static Dictionary<string, int> GetFieldHeadIndex()
        {
            var fieldHeadInd = new Dictionary<string, int>(5);
            fieldHeadInd.Add("Level", 0);
            fieldHeadInd.Add("Value", 1);
            fieldHeadInd.Add("Ground", 2);
            fieldHeadInd.Add("Cost", 3);
            fieldHeadInd.Add("Dsc", 4);
            return fieldHeadInd;
        }

    }
}
