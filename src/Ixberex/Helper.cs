using System;
using System.Collections.Generic;

namespace Ixberex
{
    public static class Helper
    {
        /// <summary>
        /// Splits a string on the separator and drops empty parts: "a|b" gives ["a","b"].
        /// </summary>
        public static List<string> String2ListString(string value, string separator)
        {
            List<string> result = new List<string>();
            if (string.IsNullOrEmpty(value))
            {
                return result;
            }
            result.AddRange(value.Split(new string[] { separator }, StringSplitOptions.RemoveEmptyEntries));
            return result;
        }
    }
}
