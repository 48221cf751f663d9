/*
 * Replaces registered placeholder keys in story text with values from getter functions. On awake
 * it registers "<user_name>" with a getter that returns a fixed name, and ProcessDrama passes raw
 * text through the helper.
 */
using UnityEngine;
using Ixberex;

namespace SydaTia.Game
{
    /// <summary>
    /// 该类型用于字符串的特定替换操作，可以用于将特定的替换成符合剧情的内容
    /// </summary>
    public class PoltProcessModule : AbstractModule
    {
        /// <summary>
        /// 该辅助工具类，用于动态拼合字符串
        /// </summary>
        private RegexHelper m_RegexHelper = new RegexHelper();
        /// <summary>
        /// 用于对剧情中的特殊字符串进行处理
        /// </summary>
        /// <param name="rawValue"></param>
        /// <returns></returns>
        public string ProcessDrama(string rawValue)
        {
            return m_RegexHelper.ProcessString(rawValue);
        }

        protected override void OnComAwake()
        {
            // Until this runs, ProcessDrama has no getter registered for this key.
            m_RegexHelper.RegisterKeyProcess("<user_name>",UserNameGetter);
        }
        string UserNameGetter()
        {
            return "SnowCold";
        }
    }
}
