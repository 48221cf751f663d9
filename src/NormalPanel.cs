/*
 * A base panel that plays a short pop-in scale when opened and restores the scale when closed. It
 * blocks the back key and offers StartOpen and StartClose as hooks for subclasses.
 */
using DG.Tweening;
using Ixberex;
using UnityEngine;

namespace SydaTia.Game
{
    public class NormalPanel : AbstractPanel
    {
        [SerializeField]
        private Transform m_Root;
        public override BackKeyCodeResult OnBackKeyDown()
        {
            return BackKeyCodeResult.PROCESS_AND_BLOCK;
        }
        protected override void OnOpen()
        {
            // Scales the root up to 1.1 over 0.2 seconds and back again in two yoyo loops, so it
            // ends at its starting scale.
            m_Root.DOScale(Vector3.one * 1.1f,0.2f).SetLoops(2,LoopType.Yoyo);
            StartOpen();
        }

        protected override void OnClose()
        {
            // Kills any running tween first so the scale reset below is not overwritten when the
            // panel closes mid-animation.
            m_Root.DOKill();
            m_Root.transform.localScale = Vector3.one;
            StartClose();
        }

        protected virtual void StartClose()
        {

        }
        protected virtual void StartOpen()
        {

        }
    }
}
