using System;
using System.IO;
using LitJson;
using UnityEngine;

namespace Ixberex
{
    /// <summary>
    /// Keeps the one saved T. Load reads it from a LitJson file under persistentDataPath named
    /// after the type, or makes a new one with InitWithEmptyData; OnDataLoadFinish runs after
    /// either. With auto-save on, the data is written a while after it was marked dirty.
    /// </summary>
    public class DataClassHandler<T> where T : IDataClass, new()
    {
        /// <summary>
        /// Seconds between the first dirty mark and the write.
        /// </summary>
        public const float AUTO_SAVE_DELAY = 3f;

        protected static T m_Data;
        private static DataAutoSaver s_AutoSaver;

        public static T data
        {
            get { return m_Data; }
        }

        public static string dataFilePath
        {
            get { return Path.Combine(Application.persistentDataPath, typeof(T).Name + ".json"); }
        }

        public static void Load()
        {
            string path = dataFilePath;
            if (File.Exists(path))
            {
                m_Data = JsonMapper.ToObject<T>(File.ReadAllText(path));
            }
            else
            {
                m_Data = new T();
                m_Data.InitWithEmptyData();
            }
            m_Data.OnDataLoadFinish();
        }

        public static void Save()
        {
            if (m_Data == null)
            {
                return;
            }
            m_Data.ClearDataDirty();
            File.WriteAllText(dataFilePath, JsonMapper.ToJson(m_Data));
        }

        public static void EnableAutoSave()
        {
            if (s_AutoSaver == null)
            {
                GameObject go = new GameObject(typeof(T).Name + "AutoSave");
                UnityEngine.Object.DontDestroyOnLoad(go);
                s_AutoSaver = go.AddComponent<DataAutoSaver>();
            }
            s_AutoSaver.Watch(IsDirty, Save, AUTO_SAVE_DELAY);
        }

        private static bool IsDirty()
        {
            return m_Data != null && m_Data.IsDataDirty();
        }
    }

    /// <summary>
    /// Writes the watched data once it has stayed dirty for the delay.
    /// </summary>
    public class DataAutoSaver : MonoBehaviour
    {
        private Func<bool> m_IsDirty;
        private Action m_Save;
        private float m_Delay;
        private float m_DirtyTime;

        public void Watch(Func<bool> isDirty, Action save, float delay)
        {
            m_IsDirty = isDirty;
            m_Save = save;
            m_Delay = delay;
            m_DirtyTime = 0;
        }

        private void Update()
        {
            if (m_IsDirty == null || !m_IsDirty())
            {
                m_DirtyTime = 0;
                return;
            }
            m_DirtyTime += Time.deltaTime;
            if (m_DirtyTime >= m_Delay)
            {
                m_DirtyTime = 0;
                m_Save();
            }
        }
    }
}
