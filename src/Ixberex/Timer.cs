using System;
using System.Collections.Generic;
using UnityEngine;

namespace Ixberex
{
    /// <summary>
    /// Delayed and repeated calls, on scaled game time (Post2Scale) or on real time (Post2Really).
    /// Each post returns an id for Cancel. A repeat count below zero repeats for ever.
    /// </summary>
    public class Timer : TMonoSingleton<Timer>
    {
        private class TimeItem
        {
            public int id;
            public Action<int> callback;
            public float interval;
            public int repeat;
            public int tick;
            public float nextTime;
            public bool isReal;
        }

        private List<TimeItem> m_Items = new List<TimeItem>();
        private int m_NextID = 0;

        /// <summary>
        /// Calls callback every delay seconds of scaled time, repeat times, with the tick count.
        /// </summary>
        public int Post2Scale(Action<int> callback, float delay, int repeat = 1)
        {
            return Post(callback, delay, repeat, false);
        }

        /// <summary>
        /// The same on real time, which Time.timeScale does not slow down.
        /// </summary>
        public int Post2Really(Action<int> callback, float delay, int repeat = 1)
        {
            return Post(callback, delay, repeat, true);
        }

        public void Cancel(int id)
        {
            m_Items.RemoveAll(item => item.id == id);
        }

        private int Post(Action<int> callback, float delay, int repeat, bool isReal)
        {
            TimeItem item = new TimeItem();
            item.id = ++m_NextID;
            item.callback = callback;
            item.interval = delay;
            item.repeat = repeat;
            item.isReal = isReal;
            item.nextTime = GetTime(isReal) + delay;
            m_Items.Add(item);
            return item.id;
        }

        private float GetTime(bool isReal)
        {
            return isReal ? Time.unscaledTime : Time.time;
        }

        private void Update()
        {
            // A copy is walked, so callbacks may post or cancel while the list is read.
            TimeItem[] items = m_Items.ToArray();
            for (int i = 0; i < items.Length; i++)
            {
                TimeItem item = items[i];
                if (!m_Items.Contains(item) || GetTime(item.isReal) < item.nextTime)
                {
                    continue;
                }
                item.tick++;
                item.repeat--;
                if (item.repeat == 0)
                {
                    m_Items.Remove(item);
                }
                else
                {
                    item.nextTime += item.interval;
                }
                if (item.callback != null)
                {
                    item.callback(item.tick);
                }
            }
        }
    }
}
