using DG.Tweening;
using UnityEngine;

namespace Ixberex
{
    /// <summary>
    /// A panel that hides with a tween: HideSelfWithAnim shrinks it, then OnPanelHideComplete
    /// runs (the panels close themselves there).
    /// </summary>
    public class AbstractAnimPanel : AbstractPanel
    {
        private const float HIDE_TIME = 0.2f;

        protected void HideSelfWithAnim()
        {
            transform.DOScale(Vector3.zero, HIDE_TIME).OnComplete(OnPanelHideComplete);
        }

        protected virtual void OnPanelHideComplete()
        {
        }
    }
}
