/*
 * Plays a mood reaction: background sprites fade in one after another, then either the happy or
 * the sad face fades in and gives a short scale shake. SetKimochii starts the sequence and arms a
 * two-second timer. Update counts that timer down and fades every sprite back out once it runs
 * out. Awake hides everything so nothing shows before the first call.
 */
using DG.Tweening;
using UnityEngine;
using System.Collections.Generic;

namespace SydaTia.Game
{
	public class KimochiCtrller : MonoBehaviour 
	{
        public List<SpriteRenderer> sprFades;
        public SpriteRenderer sprHappy;
	    public SpriteRenderer sprSad;

        /// <summary>
        /// Seconds the reaction stays fully shown before Update fades it out.
        /// </summary>
        private float _fKimochiTime = 2.0f;

        /// <summary>
        /// Remaining display time; zero or less means no fade-out is pending.
        /// </summary>
        private float _fKimochiCounter;

        public void SetKimochii(bool state)
        {
            if (sprFades != null)
            {
                for (int i = 0; i < sprFades.Count; i++)
                {
                    sprFades[i].gameObject.SetActive(true);
                    sprFades[i].color = new Color(1, 1, 1,0);
                    // Killing earlier tweens first keeps a repeat call from stacking fades on the
                    // same sprite.
                    sprFades[i].DOKill();
                    // Each sprite starts 0.2 s after the one before, so the third one (i = 2)
                    // begins at 0.4 s.
                    sprFades[i].DOFade(1,0.5f).SetDelay(i*0.2f);
                }
            }

            sprHappy.gameObject.SetActive(state);
            sprSad.gameObject.SetActive(!state);

	        var tarSpr = state ? sprHappy : sprSad;
            tarSpr.color = new Color(1,1,1,0);
            tarSpr.DOKill();
            // The 0.6 s delay lets the face appear after most of the background fades have
            // started.
            tarSpr.DOFade(1, 0.5f).SetDelay(0.6f).OnComplete(() =>
            {
                tarSpr.transform.DOKill();
                tarSpr.transform.DOShakeScale(0.2f, 0.2f, 20, 90f);
            });

            // Calling again while shown restarts the full two seconds.
            _fKimochiCounter = _fKimochiTime;
        }

        private void Awake()
        {
            sprHappy.gameObject.SetActive(false);
            sprSad.gameObject.SetActive(false);
	        sprFades.ForEach(p =>
	        {
                p.gameObject.SetActive(false);
	        });
        }

        void Update()
        {
            if (_fKimochiCounter > 0)
            {
                _fKimochiCounter -= Time.deltaTime;
                // Fires once, on the frame the counter crosses zero, because the outer check stops
                // further decrements.
                if (_fKimochiCounter <= 0)
                {
                    sprFades.ForEach(p =>
                    {
                        p.DOKill();
                        p.DOFade(0, 0.5f);
                    });

                    sprHappy.DOKill();
                    sprHappy.DOFade(0, 0.5f);
                    sprSad.DOKill();
                    sprSad.DOFade(0, 0.5f);
                }
            }
        }
	}
}
