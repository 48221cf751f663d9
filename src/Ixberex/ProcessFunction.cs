using System;
using SydaTia.Game;
using UnityEngine;

namespace Ixberex
{
    /// <summary>
    /// A process that runs each frame through FunctionDelegate.Instance.Function from the frame
    /// after it is made: a delay then a call, a lerp from-to over a time, or a call every frame
    /// until StopKeepUpdate.
    /// </summary>
    public class ProcessFunction
    {
        private float m_Delay;
        private float m_From;
        private float m_To;
        private float m_Time;
        private float m_Elapsed;
        private Action<float> m_OnUpdate;
        private Action m_OnEnd;
        private Action m_KeepUpdate;

        /// <summary>
        /// Calls onEnd once delay seconds have passed.
        /// </summary>
        public ProcessFunction(float delay, Action onEnd) : this(delay, 0, 0, 0, null, onEnd)
        {
        }

        /// <summary>
        /// After delay seconds, passes a value going from from to to over time seconds to
        /// onUpdate each frame, then calls onEnd.
        /// </summary>
        public ProcessFunction(float delay, float from, float to, float time, Action<float> onUpdate, Action onEnd)
        {
            m_Delay = delay;
            m_From = from;
            m_To = to;
            m_Time = time;
            m_OnUpdate = onUpdate;
            m_OnEnd = onEnd;
            FunctionDelegate.Instance.Function += OnLerpUpdate;
        }

        /// <summary>
        /// Calls keepUpdate every frame, after delay seconds, until StopKeepUpdate.
        /// </summary>
        public ProcessFunction(Action keepUpdate, float delay)
        {
            m_Delay = delay;
            m_KeepUpdate = keepUpdate;
            FunctionDelegate.Instance.Function += OnKeepUpdate;
        }

        public void StopKeepUpdate()
        {
            FunctionDelegate.Instance.Function -= OnKeepUpdate;
        }

        private void OnKeepUpdate()
        {
            m_Elapsed += Time.deltaTime;
            if (m_Elapsed >= m_Delay)
            {
                m_KeepUpdate();
            }
        }

        private void OnLerpUpdate()
        {
            m_Elapsed += Time.deltaTime;
            if (m_Elapsed < m_Delay)
            {
                return;
            }
            float lerp = m_Time > 0 ? Mathf.Clamp01((m_Elapsed - m_Delay) / m_Time) : 1f;
            if (m_OnUpdate != null)
            {
                m_OnUpdate(Mathf.Lerp(m_From, m_To, lerp));
            }
            if (lerp >= 1f)
            {
                FunctionDelegate.Instance.Function -= OnLerpUpdate;
                if (m_OnEnd != null)
                {
                    m_OnEnd();
                }
            }
        }
    }
}
