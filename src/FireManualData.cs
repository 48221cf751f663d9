/*
 * Stores manual fire progress: a level from 1 to 300 and a one-time unlock flag, with each change
 * marked dirty.
 */
using Ixberex;

namespace SydaTia.Game
{
    public class FireManualData : DataDirtyHandler
    {
        public int FireManLv;
        public bool IsUnlock;

        /// <summary>
        /// Marks dirty on construction, so a new instance starts out flagged.
        /// </summary>
        public FireManualData() 
        {
            FireManLv = 1;
            IsUnlock = false;
            SetDataDirty();
        }

        public void AddFireManLv()
        {
            if (FireManLv >= 300)
            {
                return;
            }
            FireManLv += 1;
            SetDataDirty();
        }
        public void SetUnlock()
        {
            if (IsUnlock)
            {
                return;
            }
            IsUnlock = true;
            SetDataDirty();
            // Sent only on the first unlock, since repeat calls return earlier.
            TSingleton<EventSystem>.S.Send(EventID.OnFireManualUnlock);
            TMonoSingleton<DataAnalysisMgr>.S.CustomEvent("AddFireManLv", FireManLv.ToString());
        }
    }
}
