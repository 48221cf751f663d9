// Stand-in for Unity's UnityEngine.UI.ScrollRect: content, horizontal position and its change event.
using System;
using UnityEngine.Events;

namespace UnityEngine.UI
{
    public class ScrollRect : MonoBehaviour
    {
        [Serializable]
        public class ScrollRectEvent : UnityEvent<Vector2>
        {
        }

        [SerializeField]
        private RectTransform m_Content;

        [SerializeField]
        private ScrollRectEvent m_OnValueChanged = new ScrollRectEvent();

        private Vector2 m_NormalizedPosition;

        public RectTransform content
        {
            get { return m_Content; }
            set { m_Content = value; }
        }

        public ScrollRectEvent onValueChanged
        {
            get { return m_OnValueChanged; }
            set { m_OnValueChanged = value; }
        }

        /// <summary>
        /// Only a stored number here, while Unity computes it from the content and viewport bounds
        /// and setting it moves the content.
        /// </summary>
        public float horizontalNormalizedPosition
        {
            get { return m_NormalizedPosition.x; }
            set
            {
                if (m_NormalizedPosition.x == value)
                {
                    return;
                }
                m_NormalizedPosition.x = value;
                m_OnValueChanged.Invoke(m_NormalizedPosition);
            }
        }
    }
}
