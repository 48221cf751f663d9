/*
 * Keeps the wheel state: a chance counter, a countdown in seconds, lifetime counts, the day the
 * daily gift was last checked, and per-reward tallies. AddChance moves the counter and starts the
 * countdown when it wraps. CheckWheelChance compares GameData's GetPassDay with the stored
 * passDay, so the gift step runs once per new day.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Ixberex;

namespace SydaTia.Game
{
	public class WheelData : DataDirtyHandler
	{
        /// <summary>
        /// Starts at -1, so the first CheckWheelChance counts as a new day whenever GetPassDay is
        /// zero or more.
        /// </summary>
        public int passDay = -1;
        public int totalWheelCount;
        public int totalMaxCoinCount;
        public int totalMaxScoreCount;
        public int chance;
        public int coins;
        public int timeCount;//倒计时剩余时间
        public List<WheelWeightData> lstWheelWeightData;

        public WheelData()
		{
            totalWheelCount = 0;
            totalMaxCoinCount = 0;
            totalMaxScoreCount = 0;
            timeCount = -1;//正好满了3次，不需要倒计时
			SetDataDirty();
		}

        public void SetTimeCount(int time)
        {
            timeCount = time;
            SetDataDirty();
        }

		public void ResetChance()
		{
            chance = 0;
			SetDataDirty();
		}

        public void AddTotalWheelCount()
        {
            totalWheelCount ++;
            SetDataDirty();
        }
        public void AddTotalMaxCoinCount()
        {
            totalMaxCoinCount ++;
            SetDataDirty();
        }
        public void AddTotalMaxScoreCount()
        {
            totalMaxScoreCount ++;
            SetDataDirty();
        }
        public bool AddChance(int count)
		{
			chance += count;
            // Leaving the 0 to 2 range resets chance to 0 and starts a two-hour countdown (7200
            // seconds), with no event. For example, chance 2 plus 1 gives 3, so chance becomes 0
            // and false is returned, while 0 plus 1 gives 1 and returns true.
            if (chance < 0 || chance >= 3)
            {
                chance = 0;
                timeCount = (int)TimeSpan.FromHours(2).TotalSeconds;
                SetDataDirty();
                return false;
            }
            SetDataDirty();
			TSingleton<EventSystem>.S.Send<EventID>(EventID.WheelChanceChanged, count);
            return true;
		}

        public void AddGiftChance()
        {
            // Only lifts a negative counter back to 0; a counter of 0 or more is left unchanged.
            if (chance < 0)
            {
                chance = 0;
                SetDataDirty();
            }
        }

        /// <summary>
        /// 检测转盘机会
        /// </summary>
        public void CheckWheelChance()
        {
            #region 转盘每日奖励
            if (DataClassHandler<GameData>.data.GetPassDay() > passDay)
            {
                passDay = DataClassHandler<GameData>.data.GetPassDay();
                SetDataDirty();
                AddGiftChance();
            }
            #endregion
        }

        public void AddWheelDataCount(int id)
        {
            if (lstWheelWeightData == null)
            {
                lstWheelWeightData = new List<WheelWeightData>();
            }
            // Only entries that already exist are counted, and an unknown id is ignored.
            // GetWheelWeightData must create the entry first.
            for (int i = 0; i < lstWheelWeightData.Count;i++ )
            {
                if (lstWheelWeightData[i].id == id)
                {
                    lstWheelWeightData[i].rewardCount ++;
                    SetDataDirty();
                    break;
                }
            }

        }

        public WheelWeightData GetWheelWeightData(int id)
        {
            if (lstWheelWeightData == null)
            {
                lstWheelWeightData = new List<WheelWeightData>();
            }
            WheelWeightData data = null;
            for (int i = 0; i < lstWheelWeightData.Count; i++)
            {
                if (lstWheelWeightData[i].id == id)
                {
                    data = lstWheelWeightData[i];
                    break;
                }
            }
            // A missing id gets a new entry with a zero count, which is added to the list, so this
            // never returns null.
            if (data == null)
            {
                data = new WheelWeightData();
                data.id = id;
                data.rewardCount = 0;
                lstWheelWeightData.Add(data);
                SetDataDirty();
            }
            return data;
        }
	}

    

    public class WheelWeightData:DataDirtyHandler
    {
        public int id;
        public int rewardCount;

  
    }
}
