/*
 * Picks daily wheel rewards by a weighted random draw and runs the wheel's per-second countdown.
 * OnSingletonInit loads the saved wheel data and copies every table row into lstWheelIds. Each
 * draw counts the spin, drops rows whose reward cap is reached, builds cumulative weight ranges,
 * and returns the id whose range holds the roll. Start resumes the countdown when the saved count
 * is zero or more; the coroutine saves the remaining seconds on each tick and broadcasts them.
 * GetRewardAmountStr turns a row's amount into a coin string scaled by the base coin.
 */
using Ixberex;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

namespace SydaTia.Game
{
    [TMonoSingleton("GamePlay/WheelMgr")]
    public class WheelMgr : TMonoSingleton<WheelMgr>
    {
        /// <summary>
        /// Rows still in the draw; rows removed by GetAvaliableWheel stay out until InitWheelIds
        /// refills the list.
        /// </summary>
        private List<TDWheel> lstWheelIds;
        /// <summary>
        /// Maps a reward id to its lower and upper bound within the total weight; rebuilt on every
        /// draw.
        /// </summary>
        private Dictionary<int, List<int>> m_DicRandomWheel;
        private WheelData m_WheelData;
        private int TotalTime;

        private void Start()
        {
            if (m_WheelData.timeCount >= 0)
            {
                StartTimeCountDown(DataClassHandler<GameData>.data.wheelData.timeCount);
            }
        }

        public override void OnSingletonInit()
        {
            base.OnSingletonInit();
            m_WheelData = DataClassHandler<GameData>.data.wheelData;
            lstWheelIds = new List<TDWheel>();
            m_DicRandomWheel = new Dictionary<int, List<int>>();
            InitWheelIds();
        }

        /// <summary>
        /// 初始化日常免费转盘的
        /// </summary>
        public void InitWheelIds()
        {
            lstWheelIds.Clear();
            for (int i = 0; i < TDWheelTable.count; i++)
            {
                lstWheelIds.Add(TDWheelTable.dataList[i]);
            }
        }

        /// <summary>
        /// 根据几率，随机返回一项奖励ID
        /// </summary>
        /// <returns></returns>
        public int GetRandamRewardId()
        {
            m_WheelData.AddTotalWheelCount(); //一天中的转盘总次数要加上

            GetAvaliableWheel();

            int total = 0;
            m_DicRandomWheel.Clear();
            //根据不同的几率，获取随机数总和
            for (int i = 0; i < lstWheelIds.Count; i++)
            {
                List<int> list = new List<int>();//list[0]保存的是下限 list[1]保存的是上限
                //获取最小的位置
                if (i == 0)
                {
                    list.Add(0);
                    list.Add(total + lstWheelIds[i].weight);
                }
                else{
                    list.Add(total);
                    list.Add(total + lstWheelIds[i].weight);
                }
                total += lstWheelIds[i].weight;
                // Dictionary.Add throws if two rows share an id.
                m_DicRandomWheel.Add(lstWheelIds[i].id, list);
            }

            //获取在0到total的随机数
            int index = RandomHelper.Range(0, total);
            // The ranges don't overlap, so key order does not matter; a roll that matches no
            // range, as when total is 0, falls through to return 0.
            foreach (var item in m_DicRandomWheel.Keys)
            {
                if (index >= m_DicRandomWheel[item][0] && index < m_DicRandomWheel[item][1])
                {
                    m_WheelData.AddWheelDataCount(item);
                    return item;
                }
            }
            return 0;
        }

        /// <summary>
        /// 获取可用的转盘
        /// </summary>
        private void GetAvaliableWheel()
        {
            // Walking backwards lets removals happen without shifting the indexes still to be
            // visited.
            for (int i = lstWheelIds.Count - 1; i >= 0; i--)
            {
                if (CheckUnRewardWheel(lstWheelIds[i]))
                {
                    lstWheelIds.Remove(lstWheelIds[i]);
                }
            }
        }

        private bool CheckUnRewardWheel(TDWheel tdWheel)
        {
            WheelWeightData weightData = m_WheelData.GetWheelWeightData(tdWheel.id);
            // A rewardCount of 0 or less means no cap; with a cap of 2 and 2 already received, the
            // row is dropped.
            if (tdWheel.rewardCount > 0 && weightData.rewardCount >= tdWheel.rewardCount)
            {
                //已达到最大获得数量
                return true;
            }
            return false;
        }

        /// <summary>
        /// 获取奖励金额
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public string GetRewardAmountStr(int id)
        {
            // Parsing with the invariant culture reads a dot decimal under any locale. The product
            // with WHEEL_COIN_RATE is cut to an int, so 12.7 becomes 12 before the BigInteger
            // multiply by the base coin.
            BigInteger i = new BigInteger(((int)(Define.WHEEL_COIN_RATE * float.Parse(TDWheelTable.GetData(id).amount, CultureInfo.InvariantCulture))).ToString());
            return  (i * GameCtrl.S.GetBaseCoin()).ToString();
        }

        //获得广告时间的倒计时
        /// <summary>
        /// 获得广告时间的倒计时
        /// </summary>
        public void StartTimeCountDown(int time)
        {
            TotalTime = time;

            StartCoroutine(TimeCountDown());
        }

        public IEnumerator TimeCountDown()
        {
            while (TotalTime > 0)
            {
                // Each decrement follows a one-second wait, so a start value of 3 sends 2, 1 and 0
                // before the end event.
                yield return new WaitForSeconds(1.0f);
                TotalTime--;
                m_WheelData.SetTimeCount(TotalTime);
                EventSystem.S.Send(EventID.OnWheelTimeCountDown, TotalTime);
            }
            // Storing -1 rather than 0 makes Start skip the countdown on the next launch, since it
            // only resumes counts of 0 or more.
            if (TotalTime <= 0)
            {
                m_WheelData.SetTimeCount(-1);//兼容封状态
                EventSystem.S.Send(EventID.OnWheelTimeCountDownEnd);
                StopCoroutine("TimeCountDown");
            }
        }
    }
}
