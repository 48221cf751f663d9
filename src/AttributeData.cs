/*
 * Holds one attribute's saved state: table id, level and unlock flag, read back as a TDAttribute
 * row through TDAttributeTable by id. Each method that changes a field calls SetDataDirty
 * afterwards.
 */
using Ixberex;

namespace SydaTia.Game
{
    public class AttributeData : IDataClass
    {
        public int m_id;
        public int m_Level;
        public int m_IsOnlock;

        public override void InitWithEmptyData()
        {

        }

        public TDAttribute GetData()
        {
            return TDAttributeTable.GetData(m_id);
        }

        /// <summary>
        /// Resets the level to 1 and takes the unlock value from the row's unlockStart, overwriting
        /// any earlier progress held here.
        /// </summary>
        public void SetData(TDAttribute tdData)
        {
            m_Level = 1;
            m_id = tdData.id;
            m_IsOnlock = tdData.unlockStart;
            SetDataDirty();
        }

        public int GetIsUnlock()
        {
            return m_IsOnlock;
        }
        public void SetIsUnlock()
        {
            m_IsOnlock = 1;
            SetDataDirty();
        }

        public int GetId()
        {
            return m_id;
        }

        public int GetLevel()
        {
            return m_Level;
        }
        public  void AddLevel()
        {
            m_Level += 1;
            SetDataDirty();
        }
    }
}
