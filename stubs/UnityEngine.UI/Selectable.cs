// Stand-in for Unity's UnityEngine.UI controls: Selectable, Button (onClick) and Toggle (isOn, onValueChanged).
using System;
using UnityEngine.Events;

namespace UnityEngine.UI
{
    public class Selectable : MonoBehaviour
    {
        [SerializeField]
        private bool m_Interactable = true;

        public bool interactable
        {
            get { return m_Interactable; }
            set { m_Interactable = value; }
        }
    }

    /// <summary>
    /// No pointer or submit handling here, so onClick fires only when invoked directly, while
    /// Unity's Button invokes it on a click.
    /// </summary>
    public class Button : Selectable
    {
        [Serializable]
        public class ButtonClickedEvent : UnityEvent
        {
        }

        [SerializeField]
        private ButtonClickedEvent m_OnClick = new ButtonClickedEvent();

        public ButtonClickedEvent onClick
        {
            get { return m_OnClick; }
            set { m_OnClick = value; }
        }
    }

    public class Toggle : Selectable
    {
        [Serializable]
        public class ToggleEvent : UnityEvent<bool>
        {
        }

        public ToggleEvent onValueChanged = new ToggleEvent();

        [SerializeField]
        private bool m_IsOn;

        public bool isOn
        {
            get { return m_IsOn; }
            set
            {
                if (m_IsOn == value)
                {
                    return;
                }
                m_IsOn = value;
                onValueChanged.Invoke(m_IsOn);
            }
        }
    }
}
