using Ixberex;
using UnityEngine;

namespace SydaTia.Game
{
    /// <summary>
    /// Shakes the main camera: ShakeExtraOnce moves it to a new random offset count times over
    /// time seconds, each offset at most strength away, then puts it back where it was.
    /// </summary>
    public class CameraControl : TMonoSingleton<CameraControl>
    {
        private Transform m_Camera;
        private Vector3 m_BasePos;
        private float m_ShakeTime;
        private float m_Strength;
        private float m_Step;
        private float m_NextMove;

        public void ShakeExtraOnce(float time, int count, float strength)
        {
            if (m_ShakeTime <= 0)
            {
                m_Camera = Camera.main.transform;
                m_BasePos = m_Camera.localPosition;
            }
            m_ShakeTime = time;
            m_Strength = strength;
            m_Step = time / count;
            m_NextMove = 0;
        }

        private void Update()
        {
            if (m_ShakeTime <= 0)
            {
                return;
            }
            m_ShakeTime -= Time.deltaTime;
            m_NextMove -= Time.deltaTime;
            if (m_ShakeTime <= 0)
            {
                m_Camera.localPosition = m_BasePos;
                return;
            }
            if (m_NextMove <= 0)
            {
                m_NextMove = m_Step;
                Vector3 offset = new Vector3(Random.Range(-1f, 1f), Random.Range(-1f, 1f), Random.Range(-1f, 1f));
                m_Camera.localPosition = m_BasePos + offset * m_Strength;
            }
        }
    }
}
