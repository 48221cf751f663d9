/*
 * Shows a countdown label that restarts at 10 each time the object is enabled and drops by one per
 * timer callback; the pending timer is cancelled when the object is disabled.
 */
using UnityEngine;
using UnityEngine.UI;
using Ixberex;

namespace SydaTia.Game
{
    public class ADBonusBtn : MonoBehaviour
    {
        [SerializeField]
        private Text m_TimerLable;

        private int m_TotalTime;

        /// <summary>
        /// Handle returned by Post2Really, kept so OnDisable can cancel it; -1 means nothing is
        /// pending.
        /// </summary>
        private int m_TimerID = -1;

        void OnEnable()
        {
            m_TotalTime = 10;
            m_TimerLable.text = string.Format("00 : {0}", m_TotalTime);
            m_TimerID = TMonoSingleton<Timer>.S.Post2Really(UpdateLable, 1, m_TotalTime);
        }
        void UpdateLable(int v)
        {
            m_TotalTime--;
            m_TimerLable.text = string.Format("00 : {0}", m_TotalTime);
        }
        void OnDisable()
        {
            if(m_TimerID != -1)
            {
                TMonoSingleton<Timer>.S.Cancel(m_TimerID);
                m_TimerID = -1;
            }
        }
    }

}
