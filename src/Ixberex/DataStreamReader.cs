using System.Collections.Generic;
using System.Globalization;
using System.Text;

namespace Ixberex
{
    /// <summary>
    /// Reads a table file: UTF-8 text, one row per line, cells separated by tabs. The first line
    /// holds the column names, every later non-empty line is a data row. Rows are read in order:
    /// MoreFieldOnRow steps to the next cell and the Read methods read that cell.
    /// </summary>
    public class DataStreamReader
    {
        private string[] m_Heads;
        private List<string[]> m_Rows = new List<string[]>();
        private int m_RowIndex = -1;
        private int m_FieldIndex = -1;

        public DataStreamReader(byte[] fileData)
        {
            string text = Encoding.UTF8.GetString(fileData);
            if (text.Length > 0 && text[0] == '\uFEFF')
            {
                text = text.Substring(1);
            }

            string[] lines = text.Split('\n');
            for (int i = 0; i < lines.Length; i++)
            {
                string line = lines[i].TrimEnd('\r');
                if (line.Trim().Length == 0)
                {
                    continue;
                }
                string[] cells = line.Split('\t');
                if (m_Heads == null)
                {
                    m_Heads = cells;
                }
                else
                {
                    m_Rows.Add(cells);
                }
            }

            if (m_Heads == null)
            {
                m_Heads = new string[0];
            }
        }

        public int GetRowCount()
        {
            return m_Rows.Count;
        }

        /// <summary>
        /// For each column of the file, the field number that heads gives its name, or -1 for a
        /// column the table does not know.
        /// </summary>
        public int[] GetFieldIndex(Dictionary<string, int> heads)
        {
            int[] fieldIndex = new int[m_Heads.Length];
            for (int i = 0; i < m_Heads.Length; i++)
            {
                int index;
                fieldIndex[i] = heads.TryGetValue(m_Heads[i].Trim(), out index) ? index : -1;
            }
            return fieldIndex;
        }

        /// <summary>
        /// Steps to the next cell of the current row and returns its column, or -1 once the row
        /// is done; the call after that starts the next row.
        /// </summary>
        public int MoreFieldOnRow()
        {
            if (m_FieldIndex < 0)
            {
                ++m_RowIndex;
            }
            ++m_FieldIndex;

            if (m_RowIndex >= m_Rows.Count || m_FieldIndex >= m_Rows[m_RowIndex].Length || m_FieldIndex >= m_Heads.Length)
            {
                m_FieldIndex = -1;
                return -1;
            }
            return m_FieldIndex;
        }

        public string ReadString()
        {
            return m_Rows[m_RowIndex][m_FieldIndex];
        }

        /// <summary>
        /// An empty cell reads as 0.
        /// </summary>
        public int ReadInt()
        {
            string cell = ReadString().Trim();
            if (cell.Length == 0)
            {
                return 0;
            }
            return int.Parse(cell, CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// An empty cell reads as 0.
        /// </summary>
        public float ReadFloat()
        {
            string cell = ReadString().Trim();
            if (cell.Length == 0)
            {
                return 0f;
            }
            return float.Parse(cell, CultureInfo.InvariantCulture);
        }
    }
}
