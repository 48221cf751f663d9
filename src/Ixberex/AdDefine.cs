namespace Ixberex
{
    /// <summary>
    /// Names shared by the ad code: ad types as the SDK settings spell them, placements and the
    /// settings path.
    /// </summary>
    public class AdDefine
    {
        // Resources path of the SDK settings file (Resources/Config/SDKConfig.json).
        public const string SDK_CONFIG_PATH = "Config/SDKConfig";

        public const string AD_TYPE_REWARD_VIDEO = "RewardVideo";

        public const string AD_PLACEMENT_MAIN_INTER = "MainInter";
    }
}
