using UnityEngine;

namespace Ixberex
{
    /// <summary>
    /// The guide: keeps its pointer over the button passed as the first open argument (a
    /// RectTransform) until GuideShowControl closes it on that button's click.
    /// </summary>
    public class MyGuidePanel : AbstractPanel
    {
        [SerializeField]
        private Transform m_Pointer;

        private RectTransform m_Target;

        protected override void OnPanelOpen(params object[] args)
        {
            m_Target = args[0] as RectTransform;
            FollowTarget();
        }

        private void Update()
        {
            FollowTarget();
        }

        private void FollowTarget()
        {
            m_Pointer.position = m_Target.position;
        }
    }
}
