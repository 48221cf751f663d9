using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;

namespace Ixberex
{
    /// <summary>
    /// Replaces registered keys in a text (such as "&lt;user_name&gt;") with what their getters
    /// return at the time of processing. Text without registered keys comes back unchanged.
    /// </summary>
    public class RegexHelper
    {
        private Dictionary<string, Func<string>> m_KeyProcessMap = new Dictionary<string, Func<string>>();
        private Regex m_KeyRegex;

        public void RegisterKeyProcess(string key, Func<string> process)
        {
            m_KeyProcessMap[key] = process;
            List<string> patterns = new List<string>();
            foreach (string registered in m_KeyProcessMap.Keys)
            {
                patterns.Add(Regex.Escape(registered));
            }
            m_KeyRegex = new Regex(string.Join("|", patterns.ToArray()));
        }

        public string ProcessString(string rawValue)
        {
            if (m_KeyRegex == null)
            {
                return rawValue;
            }
            return m_KeyRegex.Replace(rawValue, match => m_KeyProcessMap[match.Value]());
        }
    }
}
