/*
 * Shows and removes a pile of sprites with a particle effect. Awake leaves them invisible with the
 * particles stopped. Show moves the pile to a fixed spot, fades its sprites in from clear to white
 * over half a second and starts the particles. ThrowAway fades the sprites back to clear and stops
 * the particles. State tells callers whether the pile is currently shown.
 */
using DG.Tweening;
using UnityEngine;

namespace SydaTia.Game
{
	public class ShitsCtrller : MonoBehaviour 
	{
        public SpriteRenderer[] ShitRenders;
	    public ParticleSystem ShitParticle;

        private bool _bState;

        #region Public Method
        public bool State
        {
            get
            {
                return _bState;
            }
        }
        #endregion // Public Method

        #region Mono
        private void Awake()
        {
            for (int i = 0; i < ShitRenders.Length; i++)
            {
                ShitRenders[i].color = Color.clear;
            }
            ShitParticle.Stop();
        }

        public void Show()
        {
            // The pile always appears at the same local position, whatever it was before.
            transform.localPosition = new Vector3(-1.5f, -2, 0);
            for (int i = 0; i < ShitRenders.Length; i++)
            {
                // Resetting to clear first makes every Show fade in from invisible, even if a
                // previous fade was still running.
                ShitRenders[i].color = Color.clear;
                ShitRenders[i].DOColor(Color.white,0.5f);
            }
            ShitParticle.Play();
            _bState = true;
        }

        public void ThrowAway()
        {
            for (int i = 0; i < ShitRenders.Length; i++)
            {
                ShitRenders[i].DOColor(Color.clear, 0.5f);
            }
            ShitParticle.Stop();

            _bState = false;
        }
        #endregion //Mono
    }
}
