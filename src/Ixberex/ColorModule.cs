/*
 * Init rebuilds the colour map from the JSON asset, turning each entry's four numbers into the r,
 * g, b and a of a Color through ToFloat.
 */
using System.Collections.Generic;
using LitJson;
using UnityEngine;

namespace Ixberex
{
    /// <summary>
    /// Named game colours, read by Init from Resources/Config/ColorConfig.json
    /// ({ "name": [r, g, b, a], ... } with channels from 0 to 1).
    /// </summary>
    public class ColorModule : TSingleton<ColorModule>
    {
        public const string CONFIG_PATH = "Config/ColorConfig";

        private Dictionary<string, Color> m_ColorMap = new Dictionary<string, Color>();

        public void Init()
        {
            // Clearing first makes a repeated Init drop colours that the file no longer names.
            m_ColorMap.Clear();
            TextAsset asset = Resources.Load<TextAsset>(CONFIG_PATH);
            JsonData json = JsonMapper.ToObject(asset.text);
            foreach (string name in json.Keys)
            {
                JsonData c = json[name];
                m_ColorMap[name] = new Color(ToFloat(c[0]), ToFloat(c[1]), ToFloat(c[2]), ToFloat(c[3]));
            }
        }

        private static float ToFloat(JsonData value)
        {
            // LitJson holds a whole number such as 1 as an int and 0.5 as a double, so each kind
            // needs its own cast.
            return value.IsInt ? (int)value : (float)(double)value;
        }
    }
}
