using System;

namespace Ixberex
{
    /// <summary>
    /// Settings of one ad platform. The SDK settings name the config class; the config names the
    /// adapter class that AdsMgr creates for it.
    /// </summary>
    [Serializable]
    public abstract class SDKAdapterConfig
    {
        public abstract string adapterClassName
        {
            get;
        }
    }
}
