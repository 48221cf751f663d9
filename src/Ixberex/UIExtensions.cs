using UnityEngine;
using UnityEngine.UI;

namespace Ixberex
{
    /// <summary>
    /// Extension methods for UI components.
    /// </summary>
    public static class UIExtensions
    {
        public static RectTransform rectTransform(this Component component)
        {
            return component.GetComponent<RectTransform>();
        }

        /// <summary>
        /// Scrolls the view's horizontal normalized position to pos over time seconds.
        /// </summary>
        public static void DoScrollHorizontal(this ScrollRect scrollRect, float pos, float time)
        {
            new ProcessFunction(0, scrollRect.horizontalNormalizedPosition, pos, time, (value) =>
            {
                scrollRect.horizontalNormalizedPosition = value;
            }, null);
        }
    }
}
