namespace Ixberex
{
    /// <summary>
    /// Game-facing view of the app settings.
    /// </summary>
    public class ConfigMgr : TSingleton<ConfigMgr>
    {
        public bool isAppOnline
        {
            get { return AppConfig.S.isAppOnline; }
        }
    }
}
