// Stand-in for the Unity engine: MonoBehaviour messages (found by reflection, as Unity does) and coroutines.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class MonoBehaviour : Behaviour
    {
        internal bool m_Awoken;
        internal bool m_Started;

        internal sealed class MessageMethod
        {
            private readonly MethodInfo m_Method;

            public MessageMethod(MethodInfo method)
            {
                m_Method = method;
            }

            public object Call(MonoBehaviour target)
            {
                if (m_Method == null)
                {
                    return null;
                }
                try
                {
                    return m_Method.Invoke(target, null);
                }
                catch (TargetInvocationException e)
                {
                    Debug.LogException(e.InnerException);
                    return null;
                }
            }
        }

        private static readonly Dictionary<string, MessageMethod> s_Messages = new Dictionary<string, MessageMethod>();

        internal static MessageMethod Message(Type type, string name)
        {
            string key = type.AssemblyQualifiedName + ":" + name;
            MessageMethod m;
            if (!s_Messages.TryGetValue(key, out m))
            {
                MethodInfo found = null;
                for (Type t = type; t != null && t != typeof(MonoBehaviour) && found == null; t = t.BaseType)
                {
                    found = t.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly,
                        null, Type.EmptyTypes, null);
                }
                m = new MessageMethod(found);
                s_Messages[key] = m;
            }
            return m;
        }

        internal void Send(string message)
        {
            object r = Message(GetType(), message).Call(this);
            // Any message that returns an IEnumerator becomes a coroutine here; Unity does this
            // only for some messages, such as Start, and reports an error for Update.
            IEnumerator routine = r as IEnumerator;
            if (routine != null)
            {
                StartCoroutine(routine);
            }
        }

        internal override void RefreshState()
        {
            if (m_Destroyed)
            {
                return;
            }
            bool active = m_GameObject.activeInHierarchy;
            if (active && !m_Awoken)
            {
                m_Awoken = true;
                Send("Awake");
                if (m_Destroyed)
                {
                    return;
                }
                active = m_GameObject.activeInHierarchy;
            }
            bool on = active && m_Enabled;
            if (on != m_On)
            {
                m_On = on;
                Send(on ? "OnEnable" : "OnDisable");
            }
            if (!active)
            {
                StopAllCoroutines();
            }
        }

        internal override void OnRemoved()
        {
            if (m_On)
            {
                m_On = false;
                Send("OnDisable");
            }
            if (m_Awoken)
            {
                Send("OnDestroy");
            }
            StopAllCoroutines();
        }

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (!m_GameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + name + "' is inactive!");
                return null;
            }
            var co = new Coroutine(this, routine);
            EngineLoop.AddCoroutine(co);
            co.Advance();
            return co;
        }

        // Stops the coroutines of this behaviour whose iterator method has the given name.
        public void StopCoroutine(string methodName)
        {
            foreach (Coroutine co in EngineLoop.s_Coroutines)
            {
                // This also stops coroutines started from an IEnumerator, matched by the type name
                // of their outermost iterator; Unity's string version stops only coroutines
                // started with StartCoroutine(string).
                if (co.m_Owner == this && co.m_Stack.Count > 0
                    && co.m_Stack.ToArray()[co.m_Stack.Count - 1].GetType().Name.StartsWith("<" + methodName + ">"))
                {
                    co.m_Done = true;
                }
            }
        }

        public void StopAllCoroutines()
        {
            foreach (Coroutine co in EngineLoop.s_Coroutines)
            {
                if (co.m_Owner == this)
                {
                    co.m_Done = true;
                }
            }
        }
    }

    public class YieldInstruction
    {
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal readonly MonoBehaviour m_Owner;
        internal readonly Stack<IEnumerator> m_Stack = new Stack<IEnumerator>();
        internal bool m_Done;
        private object m_Wait;
        private int m_WaitFrame;
        private float m_WaitTime;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            m_Owner = owner;
            m_Stack.Push(routine);
        }

        // True when the instruction last yielded lets the routine go on in this phase of the frame.
        internal bool IsReady()
        {
            if (Time.frameCount <= m_WaitFrame)
            {
                return false;
            }
            if (m_Wait is WaitForSeconds)
            {
                return Time.time >= m_WaitTime;
            }
            Coroutine other = m_Wait as Coroutine;
            if (other != null)
            {
                return other.m_Done;
            }
            AsyncOperation op = m_Wait as AsyncOperation;
            if (op != null)
            {
                return op.isDone;
            }
            return true;
        }

        // Runs the routine to its next yield.
        internal void Advance()
        {
            while (!m_Done)
            {
                IEnumerator top = m_Stack.Peek();
                bool moved;
                try
                {
                    moved = top.MoveNext();
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                    m_Done = true;
                    return;
                }
                if (!moved)
                {
                    m_Stack.Pop();
                    if (m_Stack.Count == 0)
                    {
                        m_Done = true;
                    }
                    continue;
                }
                object y = top.Current;
                IEnumerator nested = y as IEnumerator;
                if (nested != null)
                {
                    m_Stack.Push(nested);
                    continue;
                }
                m_Wait = y;
                m_WaitFrame = Time.frameCount;
                WaitForSeconds ws = y as WaitForSeconds;
                if (ws != null)
                {
                    m_WaitTime = Time.time + ws.m_Seconds;
                }
                return;
            }
        }
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float m_Seconds;

        public WaitForSeconds(float seconds)
        {
            m_Seconds = seconds;
        }
    }

    public class AsyncOperation : YieldInstruction
    {
        public bool isDone { get; internal set; }
    }
}
