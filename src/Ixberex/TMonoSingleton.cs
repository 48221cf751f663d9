/*
 * Provides one component instance per type. S first looks for an existing component of that type
 * in the scene, and only when none is found asks MonoSingletonCreator to build one. The creator
 * walks a slash-separated path, reusing or making roots that are kept across scene loads and the
 * children under them. It then uses a Resources prefab at that path, or falls back to an empty
 * object, and adds the component if it is missing.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Ixberex
{
    /// <summary>
    /// Component singleton. S returns the component already in the scene, or makes one on the
    /// GameObject at the TMonoSingleton attribute's path (a GameObject named after the type when
    /// there is no attribute). OnSingletonInit runs once, when S first resolves the instance.
    /// </summary>
    public class TMonoSingleton<T> : MonoBehaviour where T : MonoBehaviour
    {
        private static T s_Instance;

        public static T S
        {
            get
            {
                // Unity's null check also treats a destroyed component as null, so an instance
                // destroyed on a scene change is found or built again on the next read.
                if (s_Instance == null)
                {
                    T instance = FindObjectOfType<T>();
                    if (instance == null)
                    {
                        instance = MonoSingletonCreator.Create<T>();
                    }
                    // Creating the object may already have resolved the instance (Awake reading S).
                    if (s_Instance == null)
                    {
                        s_Instance = instance;
                        // The cast fails when T derives from MonoBehaviour but not from this
                        // class, and then no init hook runs.
                        TMonoSingleton<T> singleton = instance as TMonoSingleton<T>;
                        if (singleton != null)
                        {
                            singleton.OnSingletonInit();
                        }
                    }
                }
                return s_Instance;
            }
        }

        public virtual void OnSingletonInit()
        {
        }
    }

    internal static class MonoSingletonCreator
    {
        /// <summary>
        /// Holds the root objects by name. They persist across scene loads and are shared by every
        /// path that starts with the same name.
        /// </summary>
        private static Dictionary<string, GameObject> s_Roots = new Dictionary<string, GameObject>();

        public static T Create<T>() where T : MonoBehaviour
        {
            Type type = typeof(T);
            TMonoSingletonAttribute attribute = (TMonoSingletonAttribute)Attribute.GetCustomAttribute(type, typeof(TMonoSingletonAttribute));
            if (attribute == null)
            {
                return GetRoot(type.Name).AddComponent<T>();
            }

            string[] names = attribute.absolutePath.Split(new char[] { '/' }, StringSplitOptions.RemoveEmptyEntries);
            Transform parent = null;
            // For the path "A/B/C", the loop makes A a kept root and B its child, leaving parent
            // at B. A single-name path skips the loop and leaves parent null.
            for (int i = 0; i < names.Length - 1; i++)
            {
                parent = i == 0 ? GetRoot(names[0]).transform : GetChild(parent, names[i]).transform;
            }

            string last = names[names.Length - 1];
            // The prefab is looked up with the full path, so it must sit in Resources at the same
            // path that names the hierarchy.
            GameObject prefab = Resources.Load<GameObject>(attribute.absolutePath);
            GameObject go;
            if (prefab != null)
            {
                go = parent == null ? UnityEngine.Object.Instantiate(prefab) : UnityEngine.Object.Instantiate(prefab, parent);
                go.name = last;
                if (parent == null)
                {
                    // A prefab placed at the root replaces any cached root of the same name, so
                    // later GetRoot calls return it.
                    s_Roots[last] = go;
                    UnityEngine.Object.DontDestroyOnLoad(go);
                }
            }
            else
            {
                go = parent == null ? GetRoot(last) : GetChild(parent, last);
            }

            T com = go.GetComponent<T>();
            if (com == null)
            {
                com = go.AddComponent<T>();
            }
            return com;
        }

        private static GameObject GetRoot(string name)
        {
            GameObject root;
            // A cached root that has been destroyed compares equal to null and is rebuilt.
            if (!s_Roots.TryGetValue(name, out root) || root == null)
            {
                root = new GameObject(name);
                UnityEngine.Object.DontDestroyOnLoad(root);
                s_Roots[name] = root;
            }
            return root;
        }

        private static GameObject GetChild(Transform parent, string name)
        {
            // Find with a plain name searches direct children only.
            Transform child = parent.Find(name);
            if (child != null)
            {
                return child.gameObject;
            }
            GameObject go = new GameObject(name);
            go.transform.SetParent(parent);
            return go;
        }
    }
}
