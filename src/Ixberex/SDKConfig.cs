using System;
using System.Collections.Generic;
using LitJson;
using UnityEngine;

namespace Ixberex
{
    /// <summary>
    /// One ad unit of the SDK settings: the name the game asks for (e.g. "Reward0"), its ad type,
    /// the platform whose adapter makes its handler, the platform's unit id and the placements
    /// shown through it.
    /// </summary>
    [Serializable]
    public class AdUnitConfig
    {
        public string name;
        public string adType;
        public string platform;
        public string unitID;
        public List<string> placements;
    }

    /// <summary>
    /// The SDK settings, read once from Resources/Config/SDKConfig.json.
    /// </summary>
    [Serializable]
    public class SDKConfig
    {
        // Full class names of the SDKAdapterConfig of each ad platform in use.
        public List<string> adapterConfigs;
        public List<AdUnitConfig> adUnits;
        // Store package name of this game, for its rating page.
        public string marketPackageName;

        private static SDKConfig s_Config;

        public static SDKConfig S
        {
            get
            {
                if (s_Config == null)
                {
                    TextAsset asset = Resources.Load<TextAsset>(AdDefine.SDK_CONFIG_PATH);
                    s_Config = JsonMapper.ToObject<SDKConfig>(asset.text);
                }
                return s_Config;
            }
        }
    }
}
