// Stand-in for DOTween (DG.Tweening): the shortcut extensions on Transform, SpriteRenderer and Component.
using System;
using UnityEngine;

namespace DG.Tweening
{
    public enum RotateMode
    {
        Fast,
        FastBeyond360
    }

    public static class ShortcutExtensions
    {
        private static Vector3 Lerp(Vector3 from, Vector3 to, float t)
        {
            return from + (to - from) * t;
        }

        public static Tweener DOScale(this Transform target, Vector3 endValue, float duration)
        {
            return new Tweener(target, duration, () =>
            {
                Vector3 start = target.localScale;
                return t => target.localScale = Lerp(start, endValue, t);
            });
        }

        public static Tweener DOScale(this Transform target, float endValue, float duration)
        {
            return target.DOScale(new Vector3(endValue, endValue, endValue), duration);
        }

        public static Tweener DOMoveY(this Transform target, float endValue, float duration)
        {
            return new Tweener(target, duration, () =>
            {
                float start = target.position.y;
                return t =>
                {
                    Vector3 p = target.position;
                    p.y = start + (endValue - start) * t;
                    target.position = p;
                };
            });
        }

        public static Tweener DOLocalMoveX(this Transform target, float endValue, float duration)
        {
            return new Tweener(target, duration, () =>
            {
                float start = target.localPosition.x;
                return t =>
                {
                    Vector3 p = target.localPosition;
                    p.x = start + (endValue - start) * t;
                    target.localPosition = p;
                };
            });
        }

        public static PathTweener DOLocalPath(this Transform target, Vector3[] path, float duration, PathType pathType)
        {
            return new PathTweener(target, path, duration, pathType);
        }

        // Fast turns each axis the shortest way; FastBeyond360 turns the whole difference of the angles.
        public static Tweener DORotate(this Transform target, Vector3 endValue, float duration, RotateMode mode)
        {
            return new Tweener(target, duration, () =>
            {
                Vector3 start = target.eulerAngles;
                Vector3 change = endValue - start;
                if (mode == RotateMode.Fast)
                {
                    change = new Vector3(ShortAngle(change.x), ShortAngle(change.y), ShortAngle(change.z));
                }
                return t => target.eulerAngles = start + change * t;
            });
        }

        private static float ShortAngle(float angle)
        {
            angle %= 360f;
            if (angle > 180f)
            {
                angle -= 360f;
            }
            else if (angle < -180f)
            {
                angle += 360f;
            }
            return angle;
        }

        // A shake swings vibrato times around the start value, fading out, and ends on the start value.
        public static Tweener DOShakeRotation(this Transform target, float duration, Vector3 strength, int vibrato, float randomness)
        {
            // The randomness argument is ignored here, so every shake follows the same sine;
            // DOTween uses it to vary the shake direction at random.
            return new Tweener(target, duration, () =>
            {
                Vector3 start = target.localEulerAngles;
                return t => target.localEulerAngles = start + strength * Swing(t, vibrato);
            }).SetEase(Ease.Linear);
        }

        /// <summary>
        /// randomness is ignored here as well, unlike DOTween, which randomizes the shake.
        /// </summary>
        public static Tweener DOShakeScale(this Transform target, float duration, float strength, int vibrato, float randomness)
        {
            return new Tweener(target, duration, () =>
            {
                Vector3 start = target.localScale;
                return t => target.localScale = start + new Vector3(strength, strength, strength) * Swing(t, vibrato);
            }).SetEase(Ease.Linear);
        }

        private static float Swing(float t, int vibrato)
        {
            return (float)Math.Sin(Math.PI * t * vibrato) * (1f - t);
        }

        public static Tweener DOFade(this SpriteRenderer target, float endValue, float duration)
        {
            return new Tweener(target, duration, () =>
            {
                float start = target.color.a;
                return t =>
                {
                    Color c = target.color;
                    c.a = start + (endValue - start) * t;
                    target.color = c;
                };
            });
        }

        public static Tweener DOColor(this SpriteRenderer target, Color endValue, float duration)
        {
            return new Tweener(target, duration, () =>
            {
                Color start = target.color;
                return t => target.color = new Color(
                    start.r + (endValue.r - start.r) * t,
                    start.g + (endValue.g - start.g) * t,
                    start.b + (endValue.b - start.b) * t,
                    start.a + (endValue.a - start.a) * t);
            });
        }

        // Kills the tweens whose target is this component; returns how many were killed.
        public static int DOKill(this Component target)
        {
            return DOTween.Kill(target);
        }
    }
}
