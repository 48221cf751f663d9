// Stand-in for the Unity engine: UnityEngine.GameObject (components, activation, scene membership).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        // Live objects of the scene; assets loaded from Resources are not listed here.
        internal static readonly List<GameObject> s_SceneObjects = new List<GameObject>();

        internal readonly List<Component> m_Components = new List<Component>();
        internal bool m_ActiveSelf = true;
        internal bool m_InScene;
        internal bool m_Destroying;
        private Transform m_Transform;

        /// <summary>
        /// Any value is kept here; Unity logs an error for a layer outside 0 to 31.
        /// </summary>
        public int layer { get; set; }
        /// <summary>
        /// Any string is accepted as a tag here; Unity throws a UnityException for a tag not
        /// defined in the tag manager.
        /// </summary>
        public string tag { get; set; }

        public GameObject(string name) : this(name, true)
        {
        }

        // inScene false: the object stays outside the scene until EnterScene (assets, clones being built).
        internal GameObject(string name, bool inScene)
        {
            this.name = name;
            tag = "Untagged";
            // Every object carries a RectTransform, so UI code and 3D code can both ask for theirs.
            m_Transform = new RectTransform();
            // Unity gives a new game object a plain Transform, so GetComponent<RectTransform>()
            // returns null there but finds this one here.
            m_Transform.m_GameObject = this;
            m_Components.Add(m_Transform);
            if (inScene)
            {
                EnterScene();
            }
        }

        public Transform transform
        {
            get { return m_Transform; }
        }

        public bool activeSelf
        {
            get { return m_ActiveSelf; }
        }

        public bool activeInHierarchy
        {
            get
            {
                if (!m_InScene || m_Destroyed)
                {
                    return false;
                }
                for (Transform t = m_Transform; t != null; t = t.m_Parent)
                {
                    if (!t.gameObject.m_ActiveSelf)
                    {
                        return false;
                    }
                }
                return true;
            }
        }

        public void SetActive(bool value)
        {
            if (m_ActiveSelf == value)
            {
                return;
            }
            m_ActiveSelf = value;
            RefreshTree();
        }

        // Puts the object and its children into the scene and sends the activation messages.
        internal void EnterScene()
        {
            var all = new List<GameObject>();
            Collect(all);
            foreach (GameObject go in all)
            {
                if (!go.m_InScene)
                {
                    go.m_InScene = true;
                    s_SceneObjects.Add(go);
                    foreach (Component c in go.m_Components)
                    {
                        EngineLoop.Register(c);
                    }
                }
            }
            RefreshTree();
        }

        internal void Collect(List<GameObject> list)
        {
            list.Add(this);
            foreach (Transform c in m_Transform.m_Children)
            {
                c.gameObject.Collect(list);
            }
        }

        // Sends Awake/OnEnable/OnDisable to the behaviours whose active state changed.
        internal void RefreshTree()
        {
            if (!m_InScene || m_Destroyed)
            {
                return;
            }
            foreach (Component c in m_Components.ToArray())
            {
                Behaviour b = c as Behaviour;
                if (b != null)
                {
                    b.RefreshState();
                }
            }
            foreach (Transform c in m_Transform.m_Children.ToArray())
            {
                c.gameObject.RefreshTree();
            }
        }

        internal Component CreateComponent(Type type)
        {
            Component c = (Component)Activator.CreateInstance(type, true);
            c.m_GameObject = this;
            m_Components.Add(c);
            return c;
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        public Component AddComponent(Type componentType)
        {
            if (typeof(Transform).IsAssignableFrom(componentType))
            {
                return m_Transform;
            }
            Component c = CreateComponent(componentType);
            if (m_InScene)
            {
                EngineLoop.Register(c);
                Behaviour b = c as Behaviour;
                if (b != null)
                {
                    b.RefreshState();
                }
            }
            return c;
        }

        internal void RemoveComponent(Component c)
        {
            m_Components.Remove(c);
        }

        public T GetComponent<T>()
        {
            return (T)(object)GetComponent(typeof(T));
        }

        internal Component GetComponent(Type type)
        {
            foreach (Component c in m_Components)
            {
                if (type.IsInstanceOfType(c) && !c.m_Destroyed)
                {
                    return c;
                }
            }
            return null;
        }

        internal override void DestroyNow()
        {
            if (m_Destroyed)
            {
                return;
            }
            if (m_Transform.m_Parent != null)
            {
                m_Transform.m_Parent.m_Children.Remove(m_Transform);
                m_Transform.m_Parent = null;
            }
            DestroyTree();
        }

        private void DestroyTree()
        {
            m_Destroying = true;
            if (activeInHierarchy)
            {
                m_ActiveSelf = false;
                RefreshTree();
            }
            foreach (Transform c in m_Transform.m_Children.ToArray())
            {
                c.gameObject.DestroyTree();
            }
            foreach (Component c in m_Components.ToArray())
            {
                c.DestroyNow();
            }
            m_Destroyed = true;
            s_SceneObjects.Remove(this);
        }
    }
}
