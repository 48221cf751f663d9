/*
 * Static message helpers; ShowFloatingMsg opens the floating message panel, fetches that instance
 * and plays the text with zero start and end positions.
 */
using UnityEngine;
using Ixberex;
using UnityEngine.UI;

namespace SydaTia.Game
{
    public class UIUtils
    {
        /// <summary>
        /// Floating Msg
        /// </summary>
        /// <param name="content"></param>
        public static void ShowFloatingMsg(string content)
        {
            // Opening comes first so the lookup that follows has a panel to return.
            TMonoSingleton<UIMgr>.S.OpenPanel(EngineUI.FloatMessagePanel);
            var panel = TMonoSingleton<UIMgr>.S.FindPanel(EngineUI.FloatMessagePanel) as FloatMessagePanel;
            panel.PlayFloatMessage(content, Vector3.zero, Vector3.zero);
        }

        /// <summary>
        /// Pop Msg
        /// </summary>
        /// <param name="content"></param>
        /// <param name="startPos"></param>
        public static void ShowPopMsg(string content, Vector3 startPos)
        {
        }
    }
}
