// Stand-in for the Unity engine: Rigidbody, Collider (spheres), Physics queries, Ray, RaycastHit, LayerMask.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Rigidbody : Component
    {
        public Vector3 velocity { get; set; }
    }

    // Every collider is a sphere around the object's position with the given radius.
    public class Collider : Component
    {
        [SerializeField]
        private float m_Radius = 0.5f;

        public float radius
        {
            get { return m_Radius; }
            set { m_Radius = value; }
        }

        internal Vector3 worldCenter
        {
            get { return transform.position; }
        }

        internal float worldRadius
        {
            get
            {
                Vector3 s = transform.lossyScale;
                return m_Radius * Mathf.Max(Mathf.Abs(s.x), Mathf.Max(Mathf.Abs(s.y), Mathf.Abs(s.z)));
            }
        }
    }

    public class SphereCollider : Collider
    {
    }

    public struct Ray
    {
        private Vector3 m_Origin;
        private Vector3 m_Direction;

        public Ray(Vector3 origin, Vector3 direction)
        {
            m_Origin = origin;
            m_Direction = direction.normalized;
        }

        public Vector3 origin
        {
            get { return m_Origin; }
            set { m_Origin = value; }
        }

        public Vector3 direction
        {
            get { return m_Direction; }
            set { m_Direction = value.normalized; }
        }

        public Vector3 GetPoint(float distance)
        {
            return m_Origin + m_Direction * distance;
        }
    }

    public struct RaycastHit
    {
        public float distance { get; set; }
        public Collider collider { get; set; }

        public Transform transform
        {
            get { return collider != null ? collider.transform : null; }
        }
    }

    public static class Physics
    {
        public const int DefaultRaycastLayers = -5;

        private static List<Collider> Active(int layerMask)
        {
            var list = new List<Collider>();
            foreach (Collider c in EngineLoop.s_Colliders)
            {
                if (c && c.gameObject.activeInHierarchy && (layerMask & (1 << c.gameObject.layer)) != 0)
                {
                    list.Add(c);
                }
            }
            return list;
        }

        public static Collider[] OverlapSphere(Vector3 position, float radius, int layerMask)
        {
            var hits = new List<Collider>();
            foreach (Collider c in Active(layerMask))
            {
                if (Vector3.Distance(c.worldCenter, position) <= radius + c.worldRadius)
                {
                    hits.Add(c);
                }
            }
            return hits.ToArray();
        }

        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask)
        {
            hitInfo = new RaycastHit();
            bool found = false;
            foreach (Collider c in Active(layerMask))
            {
                float d;
                if (HitSphere(ray, c.worldCenter, c.worldRadius, out d) && d <= maxDistance && (!found || d < hitInfo.distance))
                {
                    found = true;
                    hitInfo.distance = d;
                    hitInfo.collider = c;
                }
            }
            return found;
        }

        public static bool Raycast(Ray ray, out RaycastHit hitInfo)
        {
            return Raycast(ray, out hitInfo, float.PositiveInfinity, DefaultRaycastLayers);
        }

        // Distance along the ray to the first point of the sphere (0 when the origin is inside).
        private static bool HitSphere(Ray ray, Vector3 center, float radius, out float distance)
        {
            Vector3 oc = ray.origin - center;
            float b = Vector3.Dot(oc, ray.direction);
            float c = oc.sqrMagnitude - radius * radius;
            distance = 0f;
            // A ray that starts inside the sphere hits at distance 0, unlike Unity, where raycasts
            // do not report colliders that contain the origin.
            if (c <= 0f)
            {
                return true;
            }
            float disc = b * b - c;
            if (b > 0f || disc < 0f)
            {
                return false;
            }
            distance = -b - Mathf.Sqrt(disc);
            return true;
        }
    }

    public struct LayerMask
    {
        private static readonly List<string> s_Names = new List<string>
        {
            "Default", "TransparentFX", "Ignore Raycast", null, "Water", "UI", null, null
        };

        // Built-in layers keep Unity's numbers; each other name gets the next number from 8 on first use.
        public static int NameToLayer(string layerName)
        {
            int i = s_Names.IndexOf(layerName);
            // Unknown names are added and given a number here, unlike Unity, which returns -1.
            if (i < 0)
            {
                s_Names.Add(layerName);
                i = s_Names.Count - 1;
            }
            return i;
        }
    }
}
