/*
 * Counts the current floor and box showings, which only increase after InitBoxData resets them to
 * 1 and 0; every change calls SetDataDirty.
 */
using Ixberex;

namespace SydaTia.Game
{
    public class BoxShowData : DataDirtyHandler
    {
        public int CurFloor;
        public int CurBoxShowTimes;

        /// <summary>
        /// Leaves CurFloor at 0 until InitBoxData runs.
        /// </summary>
        public BoxShowData() { }
        public void InitBoxData()
        {
            CurFloor = 1;
            CurBoxShowTimes = 0;
            SetDataDirty();
        }

        public void AddFloor()
        {
            CurFloor += 1;
            SetDataDirty();
        }
        public void AddBox()
        {
            CurBoxShowTimes += 1;
            SetDataDirty();
        }

        public int GetCurFloor()
        {
            return CurFloor;
        }
        public int GetCurBox()
        {
            return CurBoxShowTimes;
        }
    }
}
