using System;
using System.Collections.Generic;

namespace Ixberex
{
    /// <summary>
    /// Runs its nodes in Append order, one after another: a node begins once the one before it has
    /// finished. Several nodes may finish in one frame. onProcessFinish is called once, when the
    /// last node has finished.
    /// </summary>
    public abstract class AbstractStartProcess : AbstractModule
    {
        private List<ExecuteNode> m_Nodes = new List<ExecuteNode>();
        private int m_Index;
        private bool m_IsNodeBegin;
        private bool m_IsFinish;

        public Action onProcessFinish;

        protected override void OnComAwake()
        {
            InitExechuteContainer();
        }

        protected abstract void InitExechuteContainer();

        protected void Append(ExecuteNode node)
        {
            m_Nodes.Add(node);
        }

        private void Update()
        {
            if (m_IsFinish)
            {
                return;
            }
            while (m_Index < m_Nodes.Count)
            {
                ExecuteNode node = m_Nodes[m_Index];
                if (!m_IsNodeBegin)
                {
                    m_IsNodeBegin = true;
                    node.OnBegin();
                }
                else
                {
                    node.OnExecute();
                }
                if (!node.isFinish)
                {
                    return;
                }
                m_Index++;
                m_IsNodeBegin = false;
            }
            m_IsFinish = true;
            if (onProcessFinish != null)
            {
                onProcessFinish();
            }
        }
    }
}
