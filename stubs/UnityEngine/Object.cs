// Stand-in for the Unity engine: UnityEngine.Object (lifetime, Instantiate, Destroy, lookup).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        private string m_Name = "";
        internal bool m_Destroyed;

        public virtual string name
        {
            get { return m_Name; }
            set { m_Name = value; }
        }

        public override string ToString()
        {
            return name + " (" + GetType().FullName + ")";
        }

        public override bool Equals(object other)
        {
            return this == (other as Object);
        }

        public override int GetHashCode()
        {
            return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this);
        }

        private static bool IsNull(Object o)
        {
            return ReferenceEquals(o, null) || o.m_Destroyed;
        }

        public static bool operator ==(Object a, Object b)
        {
            bool an = IsNull(a);
            bool bn = IsNull(b);
            if (an || bn)
            {
                return an && bn;
            }
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }

        public static implicit operator bool(Object o)
        {
            return !IsNull(o);
        }

        // ---- Instantiate ----

        public static T Instantiate<T>(T original) where T : Object
        {
            return (T)Clone(original, null);
        }

        // The copy keeps the original's local placement under the new parent.
        public static T Instantiate<T>(T original, Transform parent) where T : Object
        {
            return (T)Clone(original, parent);
        }

        public static Object Instantiate(Object original)
        {
            return Clone(original, null);
        }

        private static Object Clone(Object original, Transform parent)
        {
            if (IsNull(original))
            {
                throw new ArgumentException("The Object you want to instantiate is null.");
            }
            GameObject srcRoot = original as GameObject;
            Component srcComp = original as Component;
            if (srcRoot == null && srcComp == null)
            {
                Object copy = (Object)original.MemberwiseClone();
                copy.name = original.name + "(Clone)";
                return copy;
            }
            if (srcComp != null)
            {
                srcRoot = srcComp.gameObject;
            }

            var map = new Dictionary<Object, Object>();
            GameObject root = CloneTree(srcRoot, map);
            root.name = srcRoot.name + "(Clone)";
            foreach (var pair in map)
            {
                if (pair.Key is Component && !(pair.Key is Transform))
                {
                    CopyFields(pair.Key, pair.Value, pair.Key.GetType(), map);
                }
            }

            Transform t = root.transform;
            if (parent != null)
            {
                t.m_Parent = parent;
                parent.m_Children.Add(t);
            }
            if (parent == null || parent.gameObject.m_InScene)
            {
                root.EnterScene();
            }
            return srcComp != null ? map[srcComp] : root;
        }

        private static GameObject CloneTree(GameObject src, Dictionary<Object, Object> map)
        {
            var go = new GameObject(src.name, false);
            map[src] = go;
            go.layer = src.layer;
            go.tag = src.tag;
            go.m_ActiveSelf = src.m_ActiveSelf;
            Transform st = src.transform;
            Transform dt = go.transform;
            map[st] = dt;
            dt.m_LocalPosition = st.m_LocalPosition;
            dt.m_LocalRotation = st.m_LocalRotation;
            dt.m_LocalScale = st.m_LocalScale;
            foreach (Component c in src.m_Components)
            {
                if (c is Transform)
                {
                    continue;
                }
                Component nc = go.CreateComponent(c.GetType());
                Behaviour b = c as Behaviour;
                if (b != null)
                {
                    ((Behaviour)nc).m_Enabled = b.m_Enabled;
                }
                map[c] = nc;
            }
            foreach (Transform child in st.m_Children)
            {
                GameObject cc = CloneTree(child.gameObject, map);
                cc.transform.m_Parent = dt;
                dt.m_Children.Add(cc.transform);
            }
            return go;
        }

        internal static bool IsSerializedField(FieldInfo f)
        {
            if (f.IsStatic || f.IsInitOnly || f.IsNotSerialized)
            {
                return false;
            }
            return f.IsPublic || f.IsDefined(typeof(SerializeField), true);
        }

        private static void CopyFields(object src, object dst, Type type, Dictionary<Object, Object> map)
        {
            for (Type t = type; t != null && t != typeof(object) && t != typeof(Object); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    // Fields of UnityEngine.Events types are skipped, so the clone keeps its own
                    // defaults, unlike Unity, which copies event listeners into the instantiated
                    // copy.
                    if (!IsSerializedField(f) || IsEventType(f.FieldType))
                    {
                        continue;
                    }
                    object v = f.GetValue(src);
                    if (TryCopyValue(v, f.FieldType, map, out v))
                    {
                        f.SetValue(dst, v);
                    }
                }
            }
        }

        private static bool IsEventType(Type t)
        {
            for (; t != null; t = t.BaseType)
            {
                if (t.Namespace == "UnityEngine.Events")
                {
                    return true;
                }
            }
            return false;
        }

        private static bool TryCopyValue(object v, Type type, Dictionary<Object, Object> map, out object result)
        {
            result = v;
            if (type.IsValueType || type == typeof(string))
            {
                return true;
            }
            // A null field of a serializable class stays null in the clone, unlike Unity, which
            // serializes such fields inline and gives the copy a new default instance.
            if (v == null)
            {
                result = null;
                return true;
            }
            if (typeof(Object).IsAssignableFrom(type))
            {
                Object mapped;
                if (map.TryGetValue((Object)v, out mapped))
                {
                    result = mapped;
                }
                return true;
            }
            if (type.IsArray)
            {
                Type et = type.GetElementType();
                Array a = (Array)v;
                Array na = Array.CreateInstance(et, a.Length);
                for (int i = 0; i < a.Length; i++)
                {
                    object e;
                    TryCopyValue(a.GetValue(i), et, map, out e);
                    na.SetValue(e, i);
                }
                result = na;
                return true;
            }
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
            {
                Type et = type.GetGenericArguments()[0];
                IList nl = (IList)Activator.CreateInstance(type);
                foreach (object o in (IList)v)
                {
                    object e;
                    TryCopyValue(o, et, map, out e);
                    nl.Add(e);
                }
                result = nl;
                return true;
            }
            if (type.IsDefined(typeof(SerializableAttribute), false) && !typeof(Delegate).IsAssignableFrom(type)
                && !IsEventType(type) && type.Namespace != "System" && !type.IsInterface)
            {
                Type rt = v.GetType();
                object copy = System.Runtime.Serialization.FormatterServices.GetUninitializedObject(rt);
                CopyAllFields(v, copy, rt, map);
                result = copy;
                return true;
            }
            return false;
        }

        private static void CopyAllFields(object src, object dst, Type type, Dictionary<Object, Object> map)
        {
            for (Type t = type; t != null && t != typeof(object); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.IsStatic)
                    {
                        continue;
                    }
                    object v = f.GetValue(src);
                    if (!IsSerializedField(f) || IsEventType(f.FieldType) || !TryCopyValue(v, f.FieldType, map, out v))
                    {
                        v = f.FieldType.IsValueType || f.FieldType == typeof(string) ? v : null;
                    }
                    f.SetValue(dst, v);
                }
            }
        }

        // ---- Destroy ----

        public static void Destroy(Object obj)
        {
            Destroy(obj, 0f);
        }

        public static void Destroy(Object obj, float t)
        {
            if (IsNull(obj))
            {
                return;
            }
            EngineLoop.ScheduleDestroy(obj, Time.time + t);
        }

        internal virtual void DestroyNow()
        {
            m_Destroyed = true;
        }

        /// <summary>
        /// The body is empty, unlike Unity, which moves the object out of the loaded scene so it
        /// survives scene loads.
        /// </summary>
        public static void DontDestroyOnLoad(Object target)
        {
        }

        // ---- Lookup ----

        public static T FindObjectOfType<T>() where T : Object
        {
            T[] all = FindObjectsOfType<T>();
            return all.Length > 0 ? all[0] : null;
        }

        public static T[] FindObjectsOfType<T>() where T : Object
        {
            var list = new List<T>();
            foreach (Object o in FindObjectsOfType(typeof(T)))
            {
                list.Add((T)o);
            }
            return list.ToArray();
        }

        private static Object[] FindObjectsOfType(Type type)
        {
            var list = new List<Object>();
            foreach (GameObject go in GameObject.s_SceneObjects.ToArray())
            {
                if (!go.activeInHierarchy)
                {
                    continue;
                }
                if (type.IsInstanceOfType(go))
                {
                    list.Add(go);
                }
                foreach (Component c in go.m_Components)
                {
                    if (type.IsInstanceOfType(c))
                    {
                        list.Add(c);
                    }
                }
            }
            return list.ToArray();
        }
    }
}
