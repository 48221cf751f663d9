/*
 * Holds the content of one popup message: its text, an optional image name, callbacks, and layout
 * positions for the text, image and button. Builder creates an instance, and each setter returns
 * the same instance so calls can be chained. The chain ends with PostMsg, which hands this object
 * to UIMgr to open the popup panel. The positions and callbacks are only stored here and exposed
 * through read-only properties for the panel that receives the cell.
 */
using Ixberex;
using UnityEngine;
using UnityEngine.UI;

namespace SydaTia.Game
{
    /// <summary>
    /// 提示item信息类
    /// </summary>
    public class MessageCell
    {
        protected string m_lable;
        protected string m_ImgName;
        /// <summary>
        /// These three positions keep BerthType's default value until UpdateItemPostionInfo sets
        /// them.
        /// </summary>
        protected BerthType m_TextLablePos;
        protected BerthType m_ImgPos;
        protected BerthType m_ButtonPos;

        protected System.Action m_CallBack;
        protected bool m_IsForceShowImg;

        /// <summary>
        /// Both OnMsgPanelClosed and AppendCallBack assign this field, so only the last action set
        /// is kept.
        /// </summary>
        public System.Action appendCallBack;
        public MessageCell(string msg, string imgName = "", System.Action callBall = null)
        {
            m_lable = msg;
            m_ImgName = imgName;
            m_CallBack = callBall;
        }

        public string lable
        {
            get { return m_lable; }
        }

        public string imgName
        {
            get { return m_ImgName; }
        }
        public System.Action callBack
        {
            get { return m_CallBack; }
        }
        public BerthType textLablePos
        {
            get { return m_TextLablePos; }
        }
        public BerthType imgPosType
        {
            get { return m_ImgPos; }
        }
        public BerthType buttonType
        {
            get { return m_ButtonPos; }
        }
        public bool isForceShowImg
        {
            get { return m_IsForceShowImg; }
        }
        public MessageCell ResetLable(string des)
        {
            m_lable = des;
            return this;
        }
        /// <summary>
        /// Calling it with no arguments applies the layout text center, image top, button bottom.
        /// </summary>
        public MessageCell UpdateItemPostionInfo(BerthType textPos = BerthType.Center, BerthType imgPos = BerthType.Top, BerthType buttonPos = BerthType.Bottom)
        {
            m_TextLablePos = textPos;
            m_ImgPos = imgPos;
            m_ButtonPos = buttonPos;
            return this;
        }
        /// <summary>
        /// The panel is opened with this instance as its argument, so later changes to the cell act
        /// on the same object the panel holds.
        /// </summary>
        public void PostMsg()
        {
            TMonoSingleton<UIMgr>.S.OpenPanel(UIID.PopupPanel, this);
        }
        public MessageCell OnMsgPanelClosed(System.Action action)
        {
            appendCallBack = action;
            return this;
        }
        public MessageCell SetForceShowImg(bool isForeceShow)
        {
            m_IsForceShowImg = isForeceShow;
            return this;
        }
        public MessageCell AppendCallBack(System.Action callBack)
        {
            appendCallBack = callBack;
            return this;
        }
        public static MessageCell Builder(string msg, string imgName = "", System.Action callBack = null)
        {
            return new MessageCell(msg, imgName, callBack);
        }
    }
}
