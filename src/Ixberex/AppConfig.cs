using LitJson;
using UnityEngine;

namespace Ixberex
{
    /// <summary>
    /// App settings read from Resources/Config/AppConfig.json by InitAppConfig.
    /// </summary>
    public class AppConfig : TSingleton<AppConfig>
    {
        public const string CONFIG_PATH = "Config/AppConfig";

        private bool m_DumpToFile;
        private bool m_IsAppOnline;

        /// <summary>
        /// Whether the log is also to be written to a file.
        /// </summary>
        public bool dumpToFile
        {
            get { return m_DumpToFile; }
        }

        /// <summary>
        /// Whether the app is live in its store, so store pages and ratings can be offered.
        /// </summary>
        public bool isAppOnline
        {
            get { return m_IsAppOnline; }
        }

        public void InitAppConfig()
        {
            TextAsset asset = Resources.Load<TextAsset>(CONFIG_PATH);
            JsonData json = JsonMapper.ToObject(asset.text);
            m_DumpToFile = (bool)json["dumpToFile"];
            m_IsAppOnline = (bool)json["isAppOnline"];
            Log.i("AppConfig loaded");
        }
    }
}
