using System.Collections.Generic;
using UnityEngine;

namespace Ixberex
{
    /// <summary>
    /// Loads assets from Resources by path and keeps each loaded asset, so a path is read once.
    /// </summary>
    public class ResMgr : TMonoSingleton<ResMgr>
    {
        private Dictionary<string, Object> m_AssetMap;

        public void InitResMgr()
        {
            m_AssetMap = new Dictionary<string, Object>();
            Log.i("ResMgr ready");
        }

        public T Load<T>(string path) where T : Object
        {
            if (m_AssetMap == null)
            {
                InitResMgr();
            }
            Object asset;
            if (!m_AssetMap.TryGetValue(path, out asset) || asset == null)
            {
                asset = Resources.Load<T>(path);
                if (asset != null)
                {
                    m_AssetMap[path] = asset;
                }
            }
            return asset as T;
        }
    }
}
