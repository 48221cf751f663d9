namespace Ixberex
{
    /// <summary>
    /// Short texts for big amounts: under 1000 the plain number, above it the leading digits
    /// with a unit (K, M, B, T, then aa, ab ... az, ba ...), e.g. 1234567 is "1.23M".
    /// </summary>
    public class StringHelper
    {
        private static readonly string[] UNITS = { "", "K", "M", "B", "T" };

        /// <summary>
        /// Coins and costs, with two decimals.
        /// </summary>
        public static string FormatBigMoney(BigInteger value)
        {
            return FormatBig(value, 2);
        }

        /// <summary>
        /// Bonus amounts, with one decimal.
        /// </summary>
        public static string FormatBigBonus(BigInteger value)
        {
            return FormatBig(value, 1);
        }

        private static string FormatBig(BigInteger value, int decimals)
        {
            string digits = value.ToString();
            string sign = "";
            if (digits.StartsWith("-"))
            {
                sign = "-";
                digits = digits.Substring(1);
            }
            int unit = (digits.Length - 1) / 3;
            if (unit == 0)
            {
                return sign + digits;
            }
            int intLength = digits.Length - unit * 3;
            string text = digits.Substring(0, intLength);
            // Decimals are cut, not rounded, and trailing zeros are dropped: 1500 is "1.5K".
            string fraction = digits.Substring(intLength, decimals).TrimEnd('0');
            if (fraction.Length > 0)
            {
                text += "." + fraction;
            }
            return sign + text + GetUnit(unit);
        }

        private static string GetUnit(int unit)
        {
            if (unit < UNITS.Length)
            {
                return UNITS[unit];
            }
            int index = unit - UNITS.Length;
            return ((char)('a' + index / 26)).ToString() + (char)('a' + index % 26);
        }
    }
}
