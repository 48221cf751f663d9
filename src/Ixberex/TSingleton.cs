using System;

namespace Ixberex
{
    /// <summary>
    /// Plain singleton: the one instance is made on first use of S (a non-public constructor is
    /// allowed), then OnSingletonInit runs once.
    /// </summary>
    public class TSingleton<T> where T : class
    {
        private static T s_Instance;

        public static T S
        {
            get
            {
                if (s_Instance == null)
                {
                    T instance = (T)Activator.CreateInstance(typeof(T), true);
                    s_Instance = instance;
                    TSingleton<T> singleton = instance as TSingleton<T>;
                    if (singleton != null)
                    {
                        singleton.OnSingletonInit();
                    }
                }
                return s_Instance;
            }
        }

        public virtual void OnSingletonInit()
        {
        }
    }
}
