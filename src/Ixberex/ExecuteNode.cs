namespace Ixberex
{
    /// <summary>
    /// One step of a start process: OnBegin runs once, then OnExecute each frame until isFinish.
    /// </summary>
    public class ExecuteNode
    {
        private bool m_IsFinish;

        public bool isFinish
        {
            get { return m_IsFinish; }
            set { m_IsFinish = value; }
        }

        public virtual void OnBegin()
        {
        }

        public virtual void OnExecute()
        {
        }
    }
}
