/*
 * Fills a static map from panel id to prefab path when the module awakes; UIMgr later reads it
 * through GetPanelPath to load a panel from Resources. Framework ids (EngineUI) and game ids
 * (UIID) are both turned into int keys, so they share one dictionary.
 */
using System;
using System.Collections.Generic;
using SydaTia.Game;

namespace Ixberex
{
    /// <summary>
    /// Registers the prefab path of every panel id (framework and game) for UIMgr.
    /// </summary>
    public class UIDataModule : AbstractModule
    {
        private static Dictionary<int, string> s_PanelPathMap = new Dictionary<int, string>();

        public static string GetPanelPath(int uiID)
        {
            // The indexer throws KeyNotFoundException for an id that was never registered, so this
            // module must have awoken before a panel is opened.
            return s_PanelPathMap[uiID];
        }

        protected override void OnComAwake()
        {
            RegisterPanel(EngineUI.MaskPanel, "UI/MaskPanel");
            RegisterPanel(EngineUI.FloatMessagePanel, "UI/FloatMessagePanel");

            // GamingPanel is mapped to the prefab named NewGamingPanel.
            RegisterPanel(UIID.GamingPanel, "UI/NewGamingPanel");
            RegisterPanel(UIID.ShooterPanel, "UI/ShooterPanel");
            RegisterPanel(UIID.BoxShowPanel, "UI/BoxShowPanel");
            RegisterPanel(UIID.OfflinePanel, "UI/OfflinePanel");
            RegisterPanel(UIID.RewardPanel, "UI/RewardPanel");
            RegisterPanel(UIID.WheelPanel, "UI/WheelPanel");
            RegisterPanel(UIID.GamingSkinPanel, "UI/GamingSkinPanel");
            RegisterPanel(UIID.Skill003Panel, "UI/Skill003Panel");
            RegisterPanel(UIID.GroundLevelUpPanel, "UI/GroundLevelUpPanel");
            RegisterPanel(UIID.StarGradePanel, "UI/StarGradePanel");
            RegisterPanel(UIID.TopTipsPanel, "UI/TopTipsPanel");
            RegisterPanel(UIID.NormalPanel, "UI/NormalPanel");
            RegisterPanel(UIID.PopupPanel, "UI/PopupPanel");
            RegisterPanel(UIID.MyGuidePanel, "UI/MyGuidePanel");
        }

        private static void RegisterPanel<T>(T uiID, string path) where T : IConvertible
        {
            // ToInt32 gives the enum's number; for example, UIID.ShooterPanel gives 101. A
            // repeated number overwrites the earlier path instead of throwing.
            s_PanelPathMap[uiID.ToInt32(null)] = path;
        }
    }
}
