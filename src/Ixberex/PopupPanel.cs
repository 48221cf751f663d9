/*
 * Lays out a message popup from a single cell and runs that cell's callbacks. OnUIInit wires the
 * button once. OnPanelOpen stores the cell before anything else reads it, so a click or close
 * before the first open has no cell. Each later open replaces the cell, so the callbacks always
 * belong to the most recent message.
 */
using SydaTia.Game;
using UnityEngine;
using UnityEngine.UI;

namespace Ixberex
{
    /// <summary>
    /// Shows a MessageCell: its text, its image (when it names one or forces it) and a button,
    /// each at its berth. The button runs the cell's callback and closes the panel; closing runs
    /// the appended callback.
    /// </summary>
    public class PopupPanel : AbstractPanel
    {
        [SerializeField]
        private Text m_Text;
        [SerializeField]
        private Image m_Image;
        [SerializeField]
        private Button m_Button;
        [SerializeField]
        private float m_BerthOffset;

        private MessageCell m_Cell;

        protected override void OnUIInit()
        {
            m_Button.onClick.AddListener(OnClickButton);
        }

        protected override void OnPanelOpen(params object[] args)
        {
            m_Cell = args[0] as MessageCell;
            m_Text.text = m_Cell.lable;
            bool hasImg = !string.IsNullOrEmpty(m_Cell.imgName);
            if (hasImg)
            {
                m_Image.sprite = FindSprite(m_Cell.imgName);
            }
            // A forced image with no name keeps whatever sprite it already has.
            m_Image.gameObject.SetActive(hasImg || m_Cell.isForceShowImg);
            SetBerth(m_Text.transform, m_Cell.textLablePos);
            SetBerth(m_Image.transform, m_Cell.imgPosType);
            SetBerth(m_Button.transform, m_Cell.buttonType);
        }

        protected override void OnClose()
        {
            if (m_Cell.appendCallBack != null)
            {
                m_Cell.appendCallBack();
            }
        }

        /// <summary>
        /// With an offset of 100, Top gives local (0, 100, 0) and Bottom gives (0, -100, 0); x and
        /// z are always reset to 0.
        /// </summary>
        private void SetBerth(Transform target, BerthType berth)
        {
            float y = 0;
            if (berth == BerthType.Top)
            {
                y = m_BerthOffset;
            }
            else if (berth == BerthType.Bottom)
            {
                y = -m_BerthOffset;
            }
            target.localPosition = new Vector3(0, y, 0);
        }

        /// <summary>
        /// The cell's own callback runs first, and only then is the panel closed.
        /// </summary>
        private void OnClickButton()
        {
            if (m_Cell.callBack != null)
            {
                m_Cell.callBack();
            }
            CloseSelfPanel();
        }
    }
}
