/*
 * Wraps System.Numerics.BigInteger in an immutable reference type: each operator reads the wrapped
 * values and returns a new instance, so no operation changes an existing one. Values come in from
 * int, long or a decimal string and go out through ToString, both in the invariant culture, so
 * "-1200" reads and prints back as "-1200" under any device locale.
 */
using System;
using System.Globalization;

namespace Ixberex
{
    /// <summary>
    /// Integer of any size for coins and costs, written to and read from decimal strings. A class,
    /// so a field holds null until it is set.
    /// </summary>
    public class BigInteger : IComparable<BigInteger>
    {
        private readonly System.Numerics.BigInteger m_Value;

        /// <summary>
        /// Surrounding whitespace is trimmed, and NumberStyles.Integer takes one leading sign, so "
        /// +42 " reads as 42; value must not be null, and text such as "1,000" or "1e3" makes Parse
        /// throw a FormatException.
        /// </summary>
        public BigInteger(string value)
        {
            m_Value = System.Numerics.BigInteger.Parse(value.Trim(), NumberStyles.Integer, CultureInfo.InvariantCulture);
        }

        public BigInteger(int value)
        {
            m_Value = value;
        }

        public BigInteger(long value)
        {
            m_Value = value;
        }

        private BigInteger(System.Numerics.BigInteger value)
        {
            m_Value = value;
        }

        /// <summary>
        /// Lets an int be used directly, so coins + 5 wraps the 5 and then adds it.
        /// </summary>
        public static implicit operator BigInteger(int value)
        {
            return new BigInteger(value);
        }

        public static BigInteger operator +(BigInteger a, BigInteger b)
        {
            return new BigInteger(a.m_Value + b.m_Value);
        }

        public static BigInteger operator -(BigInteger a, BigInteger b)
        {
            return new BigInteger(a.m_Value - b.m_Value);
        }

        public static BigInteger operator -(BigInteger a)
        {
            return new BigInteger(-a.m_Value);
        }

        public static BigInteger operator *(BigInteger a, BigInteger b)
        {
            return new BigInteger(a.m_Value * b.m_Value);
        }

        /// <summary>
        /// Drops the remainder toward zero: 7 / 2 is 3 and -7 / 2 is -3; a zero divisor throws
        /// DivideByZeroException.
        /// </summary>
        public static BigInteger operator /(BigInteger a, BigInteger b)
        {
            return new BigInteger(a.m_Value / b.m_Value);
        }

        public static bool operator <(BigInteger a, BigInteger b)
        {
            return a.m_Value < b.m_Value;
        }

        public static bool operator >(BigInteger a, BigInteger b)
        {
            return a.m_Value > b.m_Value;
        }

        public static bool operator <=(BigInteger a, BigInteger b)
        {
            return a.m_Value <= b.m_Value;
        }

        public static bool operator >=(BigInteger a, BigInteger b)
        {
            return a.m_Value >= b.m_Value;
        }

        /// <summary>
        /// Null is handled only here: two nulls are equal and one null is unequal, while the other
        /// operators need both sides set.
        /// </summary>
        public static bool operator ==(BigInteger a, BigInteger b)
        {
            if (ReferenceEquals(a, b))
            {
                return true;
            }
            if (ReferenceEquals(a, null) || ReferenceEquals(b, null))
            {
                return false;
            }
            return a.m_Value == b.m_Value;
        }

        public static bool operator !=(BigInteger a, BigInteger b)
        {
            return !(a == b);
        }

        public int CompareTo(BigInteger other)
        {
            return m_Value.CompareTo(other.m_Value);
        }

        public override bool Equals(object obj)
        {
            BigInteger other = obj as BigInteger;
            return !ReferenceEquals(other, null) && m_Value == other.m_Value;
        }

        /// <summary>
        /// Hashes the wrapped value, so equal values hash alike, as Equals requires.
        /// </summary>
        public override int GetHashCode()
        {
            return m_Value.GetHashCode();
        }

        public override string ToString()
        {
            return m_Value.ToString(CultureInfo.InvariantCulture);
        }
    }
}
