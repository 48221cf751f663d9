// Stand-in for the Unity engine: Application and PlayerPrefs (kept in a JSON file under persistentDataPath).
using System;
using System.Collections.Generic;
using System.IO;
using LitJson;

namespace UnityEngine
{
    public static class Application
    {
        // UNITY_PERSISTENT_DATA_PATH when set, else a folder in the user's home.
        public static string persistentDataPath
        {
            get
            {
                string path = Environment.GetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH");
                if (string.IsNullOrEmpty(path))
                {
                    path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".sydatia", "persistent");
                }
                Directory.CreateDirectory(path);
                return path;
            }
        }

        // No build integrity check can be made on this host, as on Unity's desktop players.
        public static bool genuineCheckAvailable
        {
            get { return false; }
        }

        public static bool genuine
        {
            get { return true; }
        }

        /// <summary>
        /// Only logs the address, while Unity opens it with the system's handler.
        /// </summary>
        public static void OpenURL(string url)
        {
            Debug.Log("OpenURL: " + url);
        }
    }

    public static class PlayerPrefs
    {
        private static Dictionary<string, JsonData> s_Values;
        private static string s_LoadedFrom;

        private static string FilePath
        {
            get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.json"); }
        }

        // Reads the file again whenever the data folder changes.
        private static Dictionary<string, JsonData> Values
        {
            get
            {
                string file = FilePath;
                if (s_Values == null || s_LoadedFrom != file)
                {
                    s_Values = new Dictionary<string, JsonData>();
                    s_LoadedFrom = file;
                    if (File.Exists(file))
                    {
                        JsonData data = JsonMapper.ToObject(File.ReadAllText(file));
                        foreach (string key in data.Keys)
                        {
                            s_Values[key] = data[key];
                        }
                    }
                }
                return s_Values;
            }
        }

        /// <summary>
        /// Every set writes the whole file at once, while Unity keeps changes in memory until Save
        /// or application quit.
        /// </summary>
        private static void Set(string key, JsonData value)
        {
            Values[key] = value;
            Save();
        }

        public static void Save()
        {
            var data = new JsonData();
            data.SetJsonType(JsonType.Object);
            foreach (var pair in Values)
            {
                data[pair.Key] = pair.Value;
            }
            File.WriteAllText(FilePath, data.ToJson());
        }

        public static void SetInt(string key, int value)
        {
            Set(key, new JsonData(value));
        }

        public static int GetInt(string key)
        {
            return GetInt(key, 0);
        }

        public static int GetInt(string key, int defaultValue)
        {
            JsonData v;
            return Values.TryGetValue(key, out v) && v.IsInt ? (int)v : defaultValue;
        }
    }
}
