using UnityEngine;

namespace Ixberex
{
    /// <summary>
    /// Shows a short message that floats up over the screen (FloatMessagePanel).
    /// </summary>
    public class FloatMessage : TSingleton<FloatMessage>
    {
        private static readonly Vector3 FLOAT_OFFSET = new Vector3(0, 150, 0);

        public void ShowMsg(string msg)
        {
            FloatMessagePanel panel = TMonoSingleton<UIMgr>.S.OpenPanel(EngineUI.FloatMessagePanel) as FloatMessagePanel;
            panel.PlayFloatMessage(msg, Vector3.zero, FLOAT_OFFSET);
        }
    }
}
