using System;
using System.Collections.Generic;
using UnityEngine;

namespace Ixberex
{
    /// <summary>
    /// Opens panels from the prefabs UIDataModule registered for their ids, under this object as
    /// the one UI root. The open panels are kept bottom to top; one panel per id.
    /// </summary>
    [TMonoSingleton("UIRoot")]
    public class UIMgr : TMonoSingleton<UIMgr>
    {
        private List<AbstractPanel> m_Panels = new List<AbstractPanel>();

        /// <summary>
        /// Opens the panel, or opens again the one already open where it stands.
        /// </summary>
        public AbstractPanel OpenPanel<T>(T uiID, params object[] args) where T : IConvertible
        {
            AbstractPanel panel = GetPanel(uiID.ToInt32(null));
            panel.OpenPanel(args);
            return panel;
        }

        /// <summary>
        /// Opens the panel, or opens again the one already open, on top of all others; listener
        /// gets the panel once it is open.
        /// </summary>
        public AbstractPanel OpenTopPanel<T>(T uiID, Action<AbstractPanel> listener, params object[] args) where T : IConvertible
        {
            AbstractPanel panel = GetPanel(uiID.ToInt32(null));
            m_Panels.Remove(panel);
            m_Panels.Add(panel);
            SortSiblings();
            panel.OpenPanel(args);
            if (listener != null)
            {
                listener(panel);
            }
            return panel;
        }

        public AbstractPanel FindPanel<T>(T uiID) where T : IConvertible
        {
            return FindPanel(uiID.ToInt32(null));
        }

        public void ClosePanelAsUIID<T>(T uiID) where T : IConvertible
        {
            AbstractPanel panel = FindPanel(uiID.ToInt32(null));
            if (panel != null)
            {
                ClosePanel(panel);
            }
        }

        /// <summary>
        /// Calls OnClose and destroys the panel, then closes the panels it depended on that no
        /// other open panel depends on. A panel already closed is left alone.
        /// </summary>
        public void ClosePanel(AbstractPanel panel)
        {
            if (!m_Panels.Remove(panel))
            {
                return;
            }
            panel.ClosePanel();
            Destroy(panel.gameObject);
            for (int i = 0; i < panel.dependPanels.Count; i++)
            {
                int dependID = panel.dependPanels[i];
                if (!m_Panels.Exists(p => p.dependPanels.Contains(dependID)))
                {
                    AbstractPanel depend = FindPanel(dependID);
                    if (depend != null)
                    {
                        ClosePanel(depend);
                    }
                }
            }
        }

        /// <summary>
        /// Hands the back key to the open panels from the top down, until one blocks it.
        /// </summary>
        public void OnBackKeyDown()
        {
            AbstractPanel[] panels = m_Panels.ToArray();
            for (int i = panels.Length - 1; i >= 0; i--)
            {
                if (panels[i].OnBackKeyDown() == BackKeyCodeResult.PROCESS_AND_BLOCK)
                {
                    return;
                }
            }
        }

        internal void OpenDependPanel(AbstractPanel owner, int uiID, object[] args)
        {
            AbstractPanel depend = GetPanel(uiID);
            if (!owner.dependPanels.Contains(uiID))
            {
                owner.dependPanels.Add(uiID);
            }
            // The depending panel sits just below its owner.
            m_Panels.Remove(depend);
            int index = m_Panels.IndexOf(owner);
            m_Panels.Insert(index, depend);
            SortSiblings();
            depend.OpenPanel(args);
        }

        /// <summary>
        /// Orders the panel objects under the root as the panels are ordered, bottom first.
        /// </summary>
        private void SortSiblings()
        {
            for (int i = 0; i < m_Panels.Count; i++)
            {
                m_Panels[i].transform.SetSiblingIndex(i);
            }
        }

        private AbstractPanel FindPanel(int uiID)
        {
            return m_Panels.Find(p => p.panelID == uiID);
        }

        /// <summary>
        /// The open panel of the id, or a new one made from its prefab and initialised.
        /// </summary>
        private AbstractPanel GetPanel(int uiID)
        {
            AbstractPanel panel = FindPanel(uiID);
            if (panel == null)
            {
                GameObject prefab = Resources.Load<GameObject>(UIDataModule.GetPanelPath(uiID));
                GameObject go = Instantiate(prefab, transform);
                panel = go.GetComponent<AbstractPanel>();
                m_Panels.Add(panel);
                panel.InitPanel(uiID);
            }
            return panel;
        }
    }
}
