namespace Ixberex
{
    /// <summary>
    /// Dirty flag shared by every data object that was handed this recorder; the save handler
    /// reads and clears it.
    /// </summary>
    public class DataDirtyRecorder
    {
        private bool m_IsDirty;

        public bool isDirty
        {
            get { return m_IsDirty; }
        }

        public void SetIsDirty(bool dirty)
        {
            m_IsDirty = dirty;
        }
    }
}
