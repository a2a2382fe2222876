// Plain stand-in for part of Unity's engine, written for this project: GameObject.
using System;
using System.Collections.Generic;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    /// <summary>An object in a scene: a Transform plus components, active or not.</summary>
    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal SceneData sceneData;
        internal bool activeSelfValue = true;

        /// <summary>Creates an active object named "New Game Object" in the active scene.</summary>
        public GameObject() : this("New Game Object")
        {
        }

        /// <summary>Creates an active object in the active scene.</summary>
        public GameObject(string name)
        {
            this.name = name;
            Engine.Register(this);
            Transform t = new Transform();
            t.go = this;
            components.Add(t);
        }

        /// <summary>Creates an object and adds the given components.</summary>
        public GameObject(string name, params Type[] components) : this(name)
        {
            foreach (Type t in components)
            {
                AddComponent(t);
            }
        }

        /// <summary>The object's Transform (a RectTransform for UI objects).</summary>
        public Transform transform
        {
            get { return (Transform)components[0]; }
        }

        /// <summary>The object itself.</summary>
        public GameObject gameObject
        {
            get { return this; }
        }

        /// <summary>The tag ("Untagged" by default).</summary>
        public string tag { get; set; } = "Untagged";

        /// <summary>The layer (0..31).</summary>
        public int layer { get; set; }

        /// <summary>The object's own active flag.</summary>
        public bool activeSelf
        {
            get { return activeSelfValue; }
        }

        /// <summary>Active itself and all its parents.</summary>
        public bool activeInHierarchy
        {
            get
            {
                Transform p = transform.parent;
                return activeSelfValue && (p == null || p.gameObject.activeInHierarchy);
            }
        }

        /// <summary>The scene the object belongs to.</summary>
        public Scene scene
        {
            get { return new Scene(sceneData); }
        }

        /// <summary>Activates or deactivates the object (OnEnable/OnDisable; deactivation stops coroutines).</summary>
        public void SetActive(bool value)
        {
            if (activeSelfValue == value || dead)
            {
                return;
            }
            activeSelfValue = value;
            Engine.RefreshHierarchy(this);
        }

        /// <summary>Whether the tag matches.</summary>
        public bool CompareTag(string tag)
        {
            return this.tag == tag;
        }

        #region Components

        /// <summary>Adds a component (Awake/OnEnable run now unless a scene is being built).</summary>
        public T AddComponent<T>() where T : Component
        {
            return (T)Engine.AddComponent(this, typeof(T), true);
        }

        /// <summary>Adds a component of the given type.</summary>
        public Component AddComponent(Type componentType)
        {
            return Engine.AddComponent(this, componentType, true);
        }

        /// <summary>The first component of that type (classes or interfaces), or null.</summary>
        public T GetComponent<T>()
        {
            foreach (Component c in components)
            {
                if (c is T && !c.dead)
                {
                    return (T)(object)c;
                }
            }
            return default(T);
        }

        /// <summary>The first component of that type, or null.</summary>
        public Component GetComponent(Type type)
        {
            foreach (Component c in components)
            {
                if (type.IsInstanceOfType(c) && !c.dead)
                {
                    return c;
                }
            }
            return null;
        }

        /// <summary>The first component whose class is named so, or null.</summary>
        public Component GetComponent(string type)
        {
            foreach (Component c in components)
            {
                if ((c.GetType().Name == type || c.GetType().FullName == type) && !c.dead)
                {
                    return c;
                }
            }
            return null;
        }

        /// <summary>Whether a component of that type exists; gives it.</summary>
        public bool TryGetComponent<T>(out T component)
        {
            component = GetComponent<T>();
            return component != null;
        }

        /// <summary>All components of that type on this object.</summary>
        public T[] GetComponents<T>()
        {
            List<T> list = new List<T>();
            Collect(this, list);
            return list.ToArray();
        }

        /// <summary>All components of that type on this object.</summary>
        public Component[] GetComponents(Type type)
        {
            List<Component> list = new List<Component>();
            foreach (Component c in components)
            {
                if (type.IsInstanceOfType(c) && !c.dead)
                {
                    list.Add(c);
                }
            }
            return list.ToArray();
        }

        /// <summary>The first component of that type on this object or a descendant (depth first).</summary>
        public T GetComponentInChildren<T>(bool includeInactive = false)
        {
            T[] all = GetComponentsInChildren<T>(includeInactive);
            return all.Length > 0 ? all[0] : default(T);
        }

        /// <summary>The first component of that type on this object or a descendant (depth first).</summary>
        public Component GetComponentInChildren(Type type, bool includeInactive = false)
        {
            Component[] all = GetComponentsInChildren(type, includeInactive);
            return all.Length > 0 ? all[0] : null;
        }

        /// <summary>Components of that type on this object and its descendants, depth first.</summary>
        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            List<T> list = new List<T>();
            foreach (GameObject g in Engine.Subtree(this))
            {
                if (includeInactive || g.activeInHierarchy)
                {
                    Collect(g, list);
                }
            }
            return list.ToArray();
        }

        /// <summary>Components of that type on this object and its descendants, depth first.</summary>
        public Component[] GetComponentsInChildren(Type type, bool includeInactive = false)
        {
            List<Component> list = new List<Component>();
            foreach (GameObject g in Engine.Subtree(this))
            {
                if (includeInactive || g.activeInHierarchy)
                {
                    list.AddRange(g.GetComponents(type));
                }
            }
            return list.ToArray();
        }

        /// <summary>The first component of that type on this object or an ancestor.</summary>
        public T GetComponentInParent<T>(bool includeInactive = false)
        {
            T[] all = GetComponentsInParent<T>(includeInactive);
            return all.Length > 0 ? all[0] : default(T);
        }

        /// <summary>Components of that type on this object and its ancestors, nearest first.</summary>
        public T[] GetComponentsInParent<T>(bool includeInactive = false)
        {
            List<T> list = new List<T>();
            for (Transform t = transform; t != null; t = t.parent)
            {
                if (includeInactive || t.gameObject.activeInHierarchy)
                {
                    Collect(t.gameObject, list);
                }
            }
            return list.ToArray();
        }

        private static void Collect<T>(GameObject g, List<T> list)
        {
            foreach (Component c in g.components)
            {
                if (c is T && !c.dead)
                {
                    list.Add((T)(object)c);
                }
            }
        }

        #endregion

        #region Messages

        /// <summary>Calls the named method on every component of this object.</summary>
        public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
        {
            bool found = false;
            foreach (Component c in components.ToArray())
            {
                if (!c.dead && Engine.HasMessage(c, methodName))
                {
                    found = true;
                    Engine.SendMessage(c, methodName, value, true);
                }
            }
            if (!found && options == SendMessageOptions.RequireReceiver)
            {
                Debug.LogError("SendMessage " + methodName + " has no receiver!");
            }
        }

        /// <summary>Calls the named method on every component of this object.</summary>
        public void SendMessage(string methodName, SendMessageOptions options)
        {
            SendMessage(methodName, null, options);
        }

        #endregion

        #region Find

        /// <summary>The first active object with that name, or that path ("A/B", "/Root/Child").</summary>
        public static GameObject Find(string name)
        {
            string[] parts = name.Split('/');
            bool rooted = name.StartsWith("/");
            foreach (GameObject go in Engine.Objects.ToArray())
            {
                if (Engine.IsLive(go) && go.activeInHierarchy && MatchesPath(go, parts, rooted))
                {
                    return go;
                }
            }
            return null;
        }

        private static bool MatchesPath(GameObject go, string[] parts, bool rooted)
        {
            Transform t = go.transform;
            int first = rooted ? 1 : 0;
            for (int i = parts.Length - 1; i >= first; i--)
            {
                if (t == null || t.gameObject.name != parts[i])
                {
                    return false;
                }
                t = t.parent;
            }
            return !rooted || t == null;
        }

        /// <summary>The first active object with that tag, or null.</summary>
        public static GameObject FindWithTag(string tag)
        {
            GameObject[] all = FindGameObjectsWithTag(tag);
            return all.Length > 0 ? all[0] : null;
        }

        /// <summary>The first active object with that tag, or null.</summary>
        public static GameObject FindGameObjectWithTag(string tag)
        {
            return FindWithTag(tag);
        }

        /// <summary>Every active object with that tag.</summary>
        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            List<GameObject> list = new List<GameObject>();
            foreach (GameObject go in Engine.Objects.ToArray())
            {
                if (Engine.IsLive(go) && go.activeInHierarchy && go.tag == tag)
                {
                    list.Add(go);
                }
            }
            return list.ToArray();
        }

        #endregion
    }
}
