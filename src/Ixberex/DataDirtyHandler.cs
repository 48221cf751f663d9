namespace Ixberex
{
    /// <summary>
    /// Base of saved data objects: a change is marked on the recorder handed in with
    /// SetDirtyRecorder. Without a recorder nothing is marked. Only methods here, so the save
    /// file holds the data fields alone.
    /// </summary>
    public class DataDirtyHandler
    {
        protected DataDirtyRecorder m_Recorder;

        public void SetDirtyRecorder(DataDirtyRecorder recorder)
        {
            m_Recorder = recorder;
        }

        public void SetDataDirty()
        {
            if (m_Recorder != null)
            {
                m_Recorder.SetIsDirty(true);
            }
        }

        public bool IsDataDirty()
        {
            return m_Recorder != null && m_Recorder.isDirty;
        }

        public void ClearDataDirty()
        {
            if (m_Recorder != null)
            {
                m_Recorder.SetIsDirty(false);
            }
        }
    }
}
