/*
 * Stores automatic fire progress: a level from 1 to 300 and a one-time unlock flag, with each
 * change marked dirty.
 */
using Ixberex;

namespace SydaTia.Game
{
    public class FireAutomaticData : DataDirtyHandler
    {
        public int FireAutoLv;
        public bool IsUnlock;

        /// <summary>
        /// Marks dirty on construction, so a new instance starts out flagged.
        /// </summary>
        public FireAutomaticData() 
        {
            FireAutoLv = 1;
            IsUnlock = false;
            SetDataDirty();
        }

        public void AddFireAutoLv()
        {
            if (FireAutoLv >= 300)
            {
                return;
            }
            FireAutoLv += 1;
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
            TSingleton<EventSystem>.S.Send(EventID.OnFireAutoUnlock);
            TMonoSingleton<DataAnalysisMgr>.S.CustomEvent("AddFireAutoLv", FireAutoLv.ToString());
        }
    }
}
