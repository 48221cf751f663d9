namespace SydaTia.Game
{
    /// <summary>
    /// Float holder for table values; converts to and from float.
    /// </summary>
    public struct EFloat
    {
        private float m_Value;

        public EFloat(float value)
        {
            m_Value = value;
        }

        public static implicit operator EFloat(float value)
        {
            return new EFloat(value);
        }

        public static implicit operator float(EFloat value)
        {
            return value.m_Value;
        }

        public override string ToString()
        {
            return m_Value.ToString();
        }
    }
}
