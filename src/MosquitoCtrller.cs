/*
 * Drives a mosquito that flies in from off to the side, loops along a curved path, and falls away
 * when it dies. Awake finds the "Normal" and "Die" child objects, which Show and Die switch
 * between. Update mirrors the live sprite so it faces the side it is on. The State flag records
 * whether the mosquito is live, so Die has an effect only after Show.
 */
using DG.Tweening;
using UnityEngine;
using SydaTia.Game;

namespace SydaTia.Game
{
    public class MosquitoCtrller : MonoBehaviour
    {
        private Transform _trsDie;
        private Transform _trsNormal;
        private bool _bState;

        /// <summary>
        /// Waypoints of the looping flight, in local coordinates.
        /// </summary>
        private Vector3[] _v3PathPoses = new[]
        {
            new Vector3(-2.6f, -0.6f, 0),
            new Vector3(2.32f, -0.04f, 0),
            new Vector3(-2.03f, -1.19f, 0),
            new Vector3(2.53f, -2.17f, 0),
            new Vector3(-1.3f, 1.72f, 0),
        };

        /// <summary>
        /// The start point that Awake and Show both use.
        /// </summary>
        private Vector3 _v3InitPos = new Vector3(5, 3, 0);

        #region Public Method
        public bool State
        {
            get
            {
                return _bState;
            }
        }
        #endregion //Public Method
        
        #region Mono
        private void Awake()
        {
            transform.localPosition = _v3InitPos;
            _trsNormal = transform.Find("Normal");
            _trsDie = transform.Find("Die");
        }

        private void Update()
        {
            // Mirrors only the live sprite on the x axis whenever the mosquito is left of its
            // parent's origin.
            if (transform.localPosition.x < 0)
            {
                _trsNormal.localScale = new Vector3(-1, 1, 1);
            }else{
                _trsNormal.localScale = new Vector3(1, 1, 1);
            }
        }

        public void Show()
        {
            _trsNormal.gameObject.SetActive(true);
            _trsDie.gameObject.SetActive(false);

            transform.localPosition = _v3InitPos;
            // Clears any running move or path tween before the mosquito is placed back at the
            // start.
            transform.DOKill();
            transform.DOLocalMoveX(1.8f, 0.5f)
                .OnComplete(() =>
                {
                    // Once the slide-in ends, the mosquito flies through the five points over 5 s,
                    // then back again, without end; SetOptions(true) closes the path into a loop.
                    transform.DOLocalPath(_v3PathPoses, 5, PathType.CatmullRom)
                        .SetLoops(-1, LoopType.Yoyo)
                        .SetOptions(true);
                });
            _bState = true;
        }

        public void Die()
        {
            // The flag makes a second Die call, or a Die before Show, do nothing.
            if (_bState)
            {
                // Stops the looping path so it cannot pull the mosquito back up during the fall.
                transform.DOKill();
                CameraControl.S.ShakeExtraOnce(0.5f,15, 0.2f);
                _trsNormal.gameObject.SetActive(false);
                _trsDie.gameObject.SetActive(true);
                // Falls to world Y of -10 over 1.5 s, then hides the dead sprite.
                transform.DOMoveY(-10, 1.5f).OnComplete(()=>
                {
                    _trsDie.gameObject.SetActive(false);
                });
                _bState = false;
            }
        }
        #endregion //Mono
    }
}
