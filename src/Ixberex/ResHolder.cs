using System.Collections.Generic;
using UnityEngine;

namespace Ixberex
{
    /// <summary>
    /// Holds shared sounds by name. AddRes queues a name (a sound in Resources/Sounds);
    /// loader.LoadSync loads every queued one, and Get hands it out.
    /// </summary>
    public class ResHolder : TSingleton<ResHolder>
    {
        public const string SOUND_FOLDER = "Sounds/";

        private List<string> m_WaitingList = new List<string>();
        private Dictionary<string, Object> m_ResMap = new Dictionary<string, Object>();
        private ResLoader m_Loader;

        public ResLoader loader
        {
            get
            {
                if (m_Loader == null)
                {
                    m_Loader = new ResLoader(this);
                }
                return m_Loader;
            }
        }

        public void AddRes(string name)
        {
            if (!m_WaitingList.Contains(name) && !m_ResMap.ContainsKey(name))
            {
                m_WaitingList.Add(name);
            }
        }

        public Object Get(string name)
        {
            Object res;
            m_ResMap.TryGetValue(name, out res);
            return res;
        }

        public class ResLoader
        {
            private ResHolder m_Holder;

            public ResLoader(ResHolder holder)
            {
                m_Holder = holder;
            }

            /// <summary>
            /// Loads the queued names now; a name not found is logged and dropped.
            /// </summary>
            public void LoadSync()
            {
                List<string> names = new List<string>(m_Holder.m_WaitingList);
                m_Holder.m_WaitingList.Clear();
                for (int i = 0; i < names.Count; i++)
                {
                    AudioClip clip = TMonoSingleton<ResMgr>.S.Load<AudioClip>(SOUND_FOLDER + names[i]);
                    if (clip == null)
                    {
                        Log.w("ResHolder: no sound " + names[i]);
                        continue;
                    }
                    m_Holder.m_ResMap[names[i]] = clip;
                }
            }
        }
    }
}
