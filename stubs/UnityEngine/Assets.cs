// Stand-in for the Unity engine: assets (TextAsset, Sprite, AudioClip, Material, Shader).
using System.Collections.Generic;
using System.Text;

namespace UnityEngine
{
    public class TextAsset : Object
    {
        private readonly byte[] m_Bytes;

        internal TextAsset(byte[] bytes)
        {
            m_Bytes = bytes;
        }

        public string text
        {
            get { return Encoding.UTF8.GetString(m_Bytes); }
        }

        public byte[] bytes
        {
            get { return m_Bytes; }
        }

        public override string ToString()
        {
            return text;
        }
    }

    public class Sprite : Object
    {
    }

    public class AudioClip : Object
    {
        public float length { get; internal set; }
    }

    public class Shader : Object
    {
        private static readonly Dictionary<string, Shader> s_Shaders = new Dictionary<string, Shader>();

        /// <summary>
        /// Any name yields a shader, cached per name, while Unity returns null for a shader it
        /// cannot find.
        /// </summary>
        public static Shader Find(string name)
        {
            Shader s;
            if (!s_Shaders.TryGetValue(name, out s))
            {
                s = new Shader();
                s.name = name;
                s_Shaders[name] = s;
            }
            return s;
        }
    }

    public class Material : Object
    {
        private Dictionary<string, int> m_Ints = new Dictionary<string, int>();
        private HashSet<string> m_Keywords = new HashSet<string>();

        public Material(Shader shader)
        {
            this.shader = shader;
            renderQueue = -1;
        }

        public Material(Material source)
        {
            name = source.name;
            shader = source.shader;
            renderQueue = source.renderQueue;
            m_Ints = new Dictionary<string, int>(source.m_Ints);
            m_Keywords = new HashSet<string>(source.m_Keywords);
        }

        public Shader shader { get; set; }
        public int renderQueue { get; set; }

        public void SetInt(string name, int value)
        {
            m_Ints[name] = value;
        }

        public void EnableKeyword(string keyword)
        {
            m_Keywords.Add(keyword);
        }

        public void DisableKeyword(string keyword)
        {
            m_Keywords.Remove(keyword);
        }
    }
}
