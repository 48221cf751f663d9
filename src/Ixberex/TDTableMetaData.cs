namespace Ixberex
{
    /// <summary>
    /// Names one table file and the callback that parses its content.
    /// </summary>
    public class TDTableMetaData
    {
        private DTableOnParse m_OnParse;
        private string m_TableName;

        public TDTableMetaData(DTableOnParse onParse, string tableName)
        {
            m_OnParse = onParse;
            m_TableName = tableName;
        }

        public DTableOnParse onParse
        {
            get { return m_OnParse; }
        }

        public string tableName
        {
            get { return m_TableName; }
        }
    }
}
