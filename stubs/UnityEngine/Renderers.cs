// Stand-in for the Unity engine: Renderer, SpriteRenderer, Camera, Screen, Animator, ParticleSystem and AudioSource.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Renderer : Component
    {
        [SerializeField]
        private Material m_SharedMaterial;
        private Material m_Material;

        // The first read gives this renderer its own copy of the shared material.
        public Material material
        {
            get
            {
                if (m_Material == null)
                {
                    m_Material = m_SharedMaterial != null ? new Material(m_SharedMaterial) : new Material(Shader.Find("Standard"));
                    m_SharedMaterial = m_Material;
                }
                return m_Material;
            }
        }
    }

    public class SpriteRenderer : Renderer
    {
        [SerializeField]
        private Color m_Color = Color.white;

        public Color color
        {
            get { return m_Color; }
            set { m_Color = value; }
        }
    }

    /// <summary>
    /// Fixed at 720 by 1280 in this stub; Unity reports the real screen or window size.
    /// </summary>
    public static class Screen
    {
        public static int width
        {
            get { return 720; }
        }

        public static int height
        {
            get { return 1280; }
        }
    }

    // A perspective camera looking along its forward axis.
    public class Camera : Behaviour
    {
        [SerializeField]
        private float m_FieldOfView = 60f;

        // The first active camera tagged MainCamera, else the first active camera.
        public static Camera main
        {
            get
            {
                Camera[] all = FindObjectsOfType<Camera>();
                foreach (Camera c in all)
                {
                    if (c.enabled && c.gameObject.tag == "MainCamera")
                    {
                        return c;
                    }
                }
                // This fallback to any enabled camera exists only in this stub; Unity gives null
                // when no enabled camera is tagged MainCamera.
                foreach (Camera c in all)
                {
                    if (c.enabled)
                    {
                        return c;
                    }
                }
                return null;
            }
        }

        public Ray ScreenPointToRay(Vector3 position)
        {
            float h = Mathf.Sin(m_FieldOfView * 0.5f * Mathf.Deg2Rad) / Mathf.Cos(m_FieldOfView * 0.5f * Mathf.Deg2Rad);
            float nx = position.x / Screen.width * 2f - 1f;
            float ny = position.y / Screen.height * 2f - 1f;
            Vector3 dir = new Vector3(nx * h * Screen.width / Screen.height, ny * h, 1f);
            return new Ray(transform.position, transform.rotation * dir);
        }
    }

    public class Animator : Behaviour
    {
        private string m_State;
        private float m_NormalizedTime;

        public void Play(string stateName, int layer, float normalizedTime)
        {
            m_State = stateName;
            m_NormalizedTime = normalizedTime;
        }
    }

    public class ParticleSystem : Component
    {
        private readonly List<Transform> m_Planes = new List<Transform>();

        public bool isPlaying { get; private set; }

        public CollisionModule collision
        {
            get { return new CollisionModule(this); }
        }

        public void Play()
        {
            isPlaying = true;
        }

        public void Stop()
        {
            isPlaying = false;
        }

        public struct CollisionModule
        {
            private readonly ParticleSystem m_System;

            internal CollisionModule(ParticleSystem system)
            {
                m_System = system;
            }

            public void SetPlane(int index, Transform transform)
            {
                List<Transform> planes = m_System.m_Planes;
                while (planes.Count <= index)
                {
                    planes.Add(null);
                }
                planes[index] = transform;
            }
        }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip { get; set; }
        public bool loop { get; set; }
        public bool isPlaying { get; private set; }

        public void Play()
        {
            isPlaying = clip != null;
        }

        /// <summary>
        /// Plays nothing in this stub.
        /// </summary>
        public void PlayOneShot(AudioClip clip)
        {
        }
    }
}
