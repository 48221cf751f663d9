using System;
using UnityEngine;

namespace Ixberex
{
    /// <summary>
    /// Daily sign-in: each start signs the player in for today (kept in PlayerPrefs). isNewDay
    /// says whether this is the first sign-in of the day.
    /// </summary>
    public class SignSystem : TSingleton<SignSystem>
    {
        private const string LAST_SIGN_DAY = "SignSystem_LastSignDay";

        private bool m_IsNewDay;

        public bool isNewDay
        {
            get { return m_IsNewDay; }
        }

        public void InitSignSystem()
        {
            DateTime today = DateTime.Today;
            int day = today.Year * 10000 + today.Month * 100 + today.Day;
            m_IsNewDay = PlayerPrefs.GetInt(LAST_SIGN_DAY) != day;
            if (m_IsNewDay)
            {
                PlayerPrefs.SetInt(LAST_SIGN_DAY, day);
            }
        }
    }
}
