using System;
using System.Collections.Generic;

namespace Ixberex
{
    public delegate void OnEvent(int key, params object[] param);

    /// <summary>
    /// Event hub keyed by enum values (EventID, SDKEventID, ...). Keys of different enum types
    /// never meet, even with the same number. Handlers get the key as an int and the sent values.
    /// The shared hub is EventSystem.S; other hubs are made with new.
    /// </summary>
    public class EventSystem : TSingleton<EventSystem>
    {
        private Dictionary<object, OnEvent> m_ListenerMap = new Dictionary<object, OnEvent>();

        public void Register<T>(T key, OnEvent fun) where T : IConvertible
        {
            OnEvent listeners;
            m_ListenerMap.TryGetValue(key, out listeners);
            // A handler is held once per key.
            listeners -= fun;
            m_ListenerMap[key] = listeners + fun;
        }

        public void UnRegister<T>(T key, OnEvent fun) where T : IConvertible
        {
            OnEvent listeners;
            if (!m_ListenerMap.TryGetValue(key, out listeners))
            {
                return;
            }
            listeners -= fun;
            if (listeners == null)
            {
                m_ListenerMap.Remove(key);
            }
            else
            {
                m_ListenerMap[key] = listeners;
            }
        }

        public void Send<T>(T key, params object[] param) where T : IConvertible
        {
            OnEvent listeners;
            if (m_ListenerMap.TryGetValue(key, out listeners))
            {
                listeners(key.ToInt32(null), param);
            }
        }
    }
}
