using System;
using System.Collections.Generic;
using UnityEngine;

namespace Ixberex
{
    /// <summary>
    /// Base of every panel. UIMgr makes it from its prefab and calls OnUIInit once, then
    /// OnPanelOpen(args) and OnOpen on each open; closing calls OnClose and destroys it.
    /// </summary>
    public class AbstractPanel : MonoBehaviour
    {
        private const string SPRITE_FOLDER = "Sprites/";

        private int m_PanelID;
        private List<int> m_DependPanels = new List<int>();
        private List<KeyValuePair<IConvertible, OnEvent>> m_Events = new List<KeyValuePair<IConvertible, OnEvent>>();

        public int panelID
        {
            get { return m_PanelID; }
        }

        internal List<int> dependPanels
        {
            get { return m_DependPanels; }
        }

        internal void InitPanel(int panelID)
        {
            m_PanelID = panelID;
            OnUIInit();
        }

        internal void OpenPanel(object[] args)
        {
            OnPanelOpen(args);
            OnOpen();
        }

        internal void ClosePanel()
        {
            for (int i = 0; i < m_Events.Count; i++)
            {
                TSingleton<EventSystem>.S.UnRegister(m_Events[i].Key, m_Events[i].Value);
            }
            m_Events.Clear();
            OnClose();
        }

        protected virtual void OnUIInit()
        {
        }

        protected virtual void OnPanelOpen(params object[] args)
        {
        }

        protected virtual void OnOpen()
        {
        }

        protected virtual void OnClose()
        {
        }

        /// <summary>
        /// Called for the back key, from the top panel down until one answers PROCESS_AND_BLOCK.
        /// </summary>
        public virtual BackKeyCodeResult OnBackKeyDown()
        {
            return BackKeyCodeResult.NOT_PROCESS;
        }

        protected void CloseSelfPanel()
        {
            TMonoSingleton<UIMgr>.S.ClosePanel(this);
        }

        /// <summary>
        /// Opens a panel just below this one, which closes with this panel unless another open
        /// panel depends on it too.
        /// </summary>
        protected void OpenDependPanel<T>(T uiID, params object[] args) where T : IConvertible
        {
            TMonoSingleton<UIMgr>.S.OpenDependPanel(this, uiID.ToInt32(null), args);
        }

        /// <summary>
        /// Registers an event handler that is unregistered when the panel closes.
        /// </summary>
        protected void RegisterEvent<T>(T key, OnEvent fun) where T : IConvertible
        {
            TSingleton<EventSystem>.S.Register(key, fun);
            m_Events.Add(new KeyValuePair<IConvertible, OnEvent>(key, fun));
        }

        protected Sprite FindSprite(string spriteName)
        {
            return Resources.Load<Sprite>(SPRITE_FOLDER + spriteName);
        }
    }
}
