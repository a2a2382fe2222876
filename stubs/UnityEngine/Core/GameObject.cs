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

        public GameObject() : this("New Game Object")
        {
        }

        public GameObject(string name)
        {
            this.name = name;
            Engine.Register(this);
            Transform t = new Transform();
            t.go = this;
            components.Add(t);
        }

        public GameObject(string name, params Type[] components) : this(name)
        {
            foreach (Type t in components)
            {
                AddComponent(t);
            }
        }

        public Transform transform => (Transform)components[0];

        public GameObject gameObject => this;

        /// <summary>
        /// Any string is accepted as a tag in this stub. Unity throws when the tag is not defined
        /// in the project's tag list.
        /// </summary>
        public string tag { get; set; } = "Untagged";

        /// <summary>
        /// Any integer is stored as the layer here. Unity rejects a value outside 0 to 31 with an
        /// error.
        /// </summary>
        public int layer { get; set; }

        public bool activeSelf => activeSelfValue;

        public bool activeInHierarchy
        {
            get
            {
                Transform p = transform.parent;
                return activeSelfValue && (p == null || p.gameObject.activeInHierarchy);
            }
        }

        public Scene scene => new Scene(sceneData);

        public void SetActive(bool value)
        {
            // Calling this on a destroyed object just returns in this stub. Unity throws a
            // MissingReferenceException when SetActive is called on a destroyed GameObject.
            if (activeSelfValue == value || dead)
            {
                return;
            }
            activeSelfValue = value;
            Engine.RefreshHierarchy(this);
        }

        #region Components

        public T AddComponent<T>() where T : Component => (T)Engine.AddComponent(this, typeof(T), true);

        public Component AddComponent(Type componentType) => Engine.AddComponent(this, componentType, true);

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

        public T[] GetComponents<T>()
        {
            List<T> list = new List<T>();
            Collect(this, list);
            return list.ToArray();
        }

        public T GetComponentInChildren<T>(bool includeInactive = false)
        {
            T[] all = GetComponentsInChildren<T>(includeInactive);
            return all.Length > 0 ? all[0] : default(T);
        }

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

        public T GetComponentInParent<T>(bool includeInactive = false)
        {
            T[] all = GetComponentsInParent<T>(includeInactive);
            return all.Length > 0 ? all[0] : default(T);
        }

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

        public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
        {
            bool found = false;
            // Components still get the message here even when their GameObject is inactive. Unity
            // does not send messages to inactive objects.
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

        public void SendMessage(string methodName, SendMessageOptions options) => SendMessage(methodName, null, options);

        #endregion

        #region Find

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

        #endregion
    }
}
