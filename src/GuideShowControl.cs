/*
 * Opens a guide panel on top of a target element through the UI manager. The panel closes when
 * that element's button is next clicked or when EndGuide is called. The Button found on the target
 * is kept in a shared field so that its click listener can be removed again.
 */
using UnityEngine;
using UnityEngine.UI;
using Ixberex;
using DG.Tweening;

namespace SydaTia.Game
{
    public class GuideShowControl : TSingleton<GuideShowControl>{
        #region Client Method
        public override void OnSingletonInit()
        {
            base.OnSingletonInit();
        }

        Button m_Button;
        public void ShowGuideByButton(RectTransform m_RealButton , int first = 9999)
        {
            // The target and first are handed to the panel as open arguments, and first defaults
            // to 9999.
            TMonoSingleton<UIMgr>.S.OpenTopPanel<UIID>(UIID.MyGuidePanel, null, m_RealButton,first);
            if (m_RealButton.GetComponent<Button>())
            {
                m_Button = m_RealButton.GetComponent<Button>();
                // The listener calls EndGuide, which closes the panel and removes the listener, so
                // the guide ends on the first click.
                m_Button.onClick.AddListener(ButtonClickCall);
            }
            Debug.Log("调用引导面板");
        }

        public void EndGuide()
        {
            TMonoSingleton<UIMgr>.S.ClosePanelAsUIID(UIID.MyGuidePanel);
            if (m_Button != null)
            {
                m_Button.onClick.RemoveListener(ButtonClickCall);
            }
        }

        private void ButtonClickCall()
        {
            EndGuide();
        }
        #endregion
    }
}
