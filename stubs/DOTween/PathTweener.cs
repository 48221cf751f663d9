// Stand-in for DOTween (DG.Tweening): path tweens (DOLocalPath) through waypoints.
using UnityEngine;

namespace DG.Tweening
{
    public enum PathType
    {
        Linear,
        CatmullRom
    }

    // The path starts at the local position the target has when the tween begins, passes the
    // waypoints, and with closePath returns to that start; each segment takes an equal share of time.
    public class PathTweener : Tweener
    {
        private bool m_ClosePath;

        internal PathTweener(Transform target, Vector3[] waypoints, float duration, PathType pathType)
            : base(target, duration, null)
        {
            m_Startup = () =>
            {
                int count = waypoints.Length + (m_ClosePath ? 2 : 1);
                Vector3[] points = new Vector3[count];
                points[0] = target.localPosition;
                waypoints.CopyTo(points, 1);
                if (m_ClosePath)
                {
                    points[count - 1] = points[0];
                }
                return t => target.localPosition = Evaluate(points, pathType, m_ClosePath, t);
            };
        }

        public PathTweener SetOptions(bool closePath)
        {
            m_ClosePath = closePath;
            return this;
        }

        private static Vector3 Evaluate(Vector3[] points, PathType pathType, bool closed, float t)
        {
            int segments = points.Length - 1;
            if (segments < 1)
            {
                return points[0];
            }
            float u = Mathf.Clamp01(t) * segments;
            int i = Mathf.Min((int)u, segments - 1);
            float f = u - i;
            Vector3 p1 = points[i];
            Vector3 p2 = points[i + 1];
            if (pathType == PathType.Linear)
            {
                return p1 + (p2 - p1) * f;
            }
            Vector3 p0 = i > 0 ? points[i - 1] : (closed ? points[segments - 1] : p1);
            Vector3 p3 = i + 2 <= segments ? points[i + 2] : (closed ? points[1] : p2);
            return 0.5f * (2f * p1 + (p2 - p0) * f + (2f * p0 - 5f * p1 + 4f * p2 - p3) * (f * f)
                + (3f * p1 - p0 - 3f * p2 + p3) * (f * f * f));
        }
    }
}
