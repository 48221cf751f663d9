// Stand-in for the Unity engine: UnityEngine.Component and Behaviour.
using System;

namespace UnityEngine
{
    public class Component : Object
    {
        internal GameObject m_GameObject;

        public GameObject gameObject
        {
            get { return m_GameObject; }
        }

        public Transform transform
        {
            get { return m_GameObject.transform; }
        }

        public override string name
        {
            get { return m_GameObject.name; }
            set { m_GameObject.name = value; }
        }

        public T GetComponent<T>()
        {
            return m_GameObject.GetComponent<T>();
        }

        internal override void DestroyNow()
        {
            if (m_Destroyed)
            {
                return;
            }
            // Destroying a Transform here destroys its whole game object, unlike Unity, which
            // keeps the object and logs an error that the transform can't be destroyed.
            if (this is Transform && !m_GameObject.m_Destroying)
            {
                m_GameObject.DestroyNow();
                return;
            }
            OnRemoved();
            m_Destroyed = true;
            m_GameObject.RemoveComponent(this);
            EngineLoop.Unregister(this);
        }

        // Called once before the component is removed (messages of behaviours).
        internal virtual void OnRemoved()
        {
        }
    }

    public class Behaviour : Component
    {
        internal bool m_Enabled = true;
        internal bool m_On;

        public bool enabled
        {
            get { return m_Enabled; }
            set
            {
                if (m_Enabled == value)
                {
                    return;
                }
                m_Enabled = value;
                if (m_GameObject != null && m_GameObject.m_InScene)
                {
                    RefreshState();
                }
            }
        }

        // Brings the enabled state up to date with the object's activity.
        internal virtual void RefreshState()
        {
            m_On = m_GameObject.activeInHierarchy && m_Enabled;
        }
    }
}
