namespace SydaTia.Game
{
    /// <summary>
    /// Int holder for table values; converts to and from int.
    /// </summary>
    public struct EInt
    {
        private int m_Value;

        public EInt(int value)
        {
            m_Value = value;
        }

        public static implicit operator EInt(int value)
        {
            return new EInt(value);
        }

        public static implicit operator int(EInt value)
        {
            return value.m_Value;
        }

        public override string ToString()
        {
            return m_Value.ToString();
        }
    }
}
