namespace SydaTia.Game
{
    /// <summary>
    /// Ids of the game panels. UIDataModule maps each id to its prefab under Resources/UI.
    /// The values start above EngineUI's, so both kinds of id can share one panel table.
    /// </summary>
    public enum UIID
    {
        GamingPanel = 100,
        ShooterPanel,
        BoxShowPanel,
        OfflinePanel,
        RewardPanel,
        WheelPanel,
        GamingSkinPanel,
        Skill003Panel,
        GroundLevelUpPanel,
        StarGradePanel,
        TopTipsPanel,
        NormalPanel,
        PopupPanel,
        MyGuidePanel,
    }
}
