// Plain stand-in for part of Unity's engine, written for this project: object registry, messages,
// activation, deferred Awake and end-of-frame destruction.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    /// <summary>The engine's object bookkeeping behind GameObject, Component and Host.</summary>
    internal static class Engine
    {
        /// <summary>Every GameObject not yet destroyed, in creation order (scenes, DontDestroyOnLoad, assets).</summary>
        internal static readonly List<GameObject> Objects = new List<GameObject>();

        private static readonly List<Component> components = new List<Component>();
        private static readonly List<Component> deferred = new List<Component>();
        private static readonly List<Object> destroyQueue = new List<Object>();
        private static readonly List<KeyValuePair<Object, double>> delayedDestroy = new List<KeyValuePair<Object, double>>();
        private static readonly Dictionary<Type, Dictionary<string, MethodInfo[]>> messages = new Dictionary<Type, Dictionary<string, MethodInfo[]>>();
        private static int deferDepth;

        #region Registry

        internal static void Register(GameObject go)
        {
            go.sceneData = SceneManager.Active;
            Objects.Add(go);
        }

        /// <summary>Adds a component of type t (with its RequireComponent companions) and runs Awake/OnEnable unless deferred.</summary>
        internal static Component AddComponent(GameObject go, Type t, bool requirements)
        {
            if (typeof(Transform).IsAssignableFrom(t))
            {
                if (t == typeof(RectTransform) && !(go.transform is RectTransform))
                {
                    go.transform.ReplaceWith(new RectTransform());
                }
                return go.transform;
            }
            if (requirements)
            {
                foreach (RequireComponent req in t.GetCustomAttributes(typeof(RequireComponent), true))
                {
                    foreach (Type needed in new[] { req.m_Type0, req.m_Type1, req.m_Type2 })
                    {
                        if (needed != null && !needed.IsAbstract && go.GetComponent(needed) == null)
                        {
                            AddComponent(go, needed, true);
                        }
                    }
                }
            }
            Component c = (Component)Activator.CreateInstance(t, true);
            c.go = go;
            go.components.Add(c);
            components.Add(c);
            if (deferDepth > 0)
            {
                c.deferred = true;
                deferred.Add(c);
            }
            else
            {
                ApplyState(c);
            }
            return c;
        }

        internal static bool IsLive(GameObject go) => !go.dead && go.sceneData != null && go.sceneData != SceneManager.Asset;

        internal static GameObject GameObjectOf(Object o)
        {
            GameObject go = o as GameObject;
            if (go != null)
            {
                return go;
            }
            Component c = o as Component;
            return c != null ? c.go : null;
        }

        /// <summary>Live components of that type (or GameObjects) on active objects, in creation order.</summary>
        internal static IEnumerable<Object> FindAll(Type type)
        {
            foreach (GameObject go in Objects.ToArray())
            {
                if (!IsLive(go) || !go.activeInHierarchy)
                {
                    continue;
                }
                if (type.IsInstanceOfType(go))
                {
                    yield return go;
                    continue;
                }
                foreach (Component c in go.components.ToArray())
                {
                    if (!c.dead && type.IsInstanceOfType(c))
                    {
                        yield return c;
                    }
                }
            }
        }

        /// <summary>Moves a hierarchy (root and descendants) to another scene (or the asset pseudo-scene).</summary>
        internal static void MoveToScene(GameObject go, SceneData scene)
        {
            foreach (GameObject g in Subtree(go))
            {
                g.sceneData = scene;
            }
        }

        internal static void MakeAsset(GameObject go)
        {
            if (go.transform.parent != null)
            {
                go.transform.SetParent(null, true);
            }
            MoveToScene(go, SceneManager.Asset);
            foreach (GameObject g in Subtree(go))
            {
                foreach (Component c in g.components)
                {
                    c.onEnableCalled = false;
                    MonoBehaviour mb = c as MonoBehaviour;
                    if (mb != null)
                    {
                        Coroutines.StopAll(mb);
                    }
                }
            }
        }

        /// <summary>The object and all its descendants, parents first.</summary>
        internal static List<GameObject> Subtree(GameObject go)
        {
            List<GameObject> list = new List<GameObject>();
            AddSubtree(go.transform, list);
            return list;
        }

        private static void AddSubtree(Transform t, List<GameObject> list)
        {
            list.Add(t.gameObject);
            foreach (Transform child in t.children)
            {
                AddSubtree(child, list);
            }
        }

        #endregion

        #region Activation

        internal static void BeginDefer() => deferDepth++;

        /// <summary>Ends a deferral; the outermost end runs Awake/OnEnable of the waiting components in creation order.</summary>
        internal static void EndDefer()
        {
            deferDepth--;
            if (deferDepth > 0)
            {
                return;
            }
            deferDepth = 0;
            Component[] waiting = deferred.ToArray();
            deferred.Clear();
            foreach (Component c in waiting)
            {
                c.deferred = false;
            }
            foreach (Component c in waiting)
            {
                ApplyState(c);
            }
        }

        private static bool Enabled(Component c)
        {
            Behaviour b = c as Behaviour;
            return b == null || b.enabledValue;
        }

        /// <summary>Brings a component's Awake/OnEnable/OnDisable state in line with its object.</summary>
        internal static void ApplyState(Component c)
        {
            if (c.dead || c.deferred || c is Transform)
            {
                return;
            }
            GameObject go = c.go;
            bool active = IsLive(go) && go.activeInHierarchy;
            if (active && !c.awakeCalled)
            {
                c.awakeCalled = true;
                SendMessage(c, "Awake", null, false);
                if (c.dead)
                {
                    return;
                }
                active = IsLive(go) && go.activeInHierarchy;
            }
            bool want = active && Enabled(c);
            if (want && !c.onEnableCalled)
            {
                c.onEnableCalled = true;
                SendMessage(c, "OnEnable", null, false);
            }
            else if (!want && c.onEnableCalled)
            {
                c.onEnableCalled = false;
                SendMessage(c, "OnDisable", null, false);
            }
            if (!active && c is MonoBehaviour)
            {
                Coroutines.StopAll((MonoBehaviour)c);
            }
        }

        /// <summary>Re-applies the state of every component in a hierarchy (after SetActive or SetParent).</summary>
        internal static void RefreshHierarchy(GameObject go)
        {
            foreach (GameObject g in Subtree(go))
            {
                foreach (Component c in g.components.ToArray())
                {
                    ApplyState(c);
                }
            }
        }

        /// <summary>Start for every enabled, active component that has not started yet.</summary>
        internal static void RunStarts()
        {
            foreach (Component c in components.ToArray())
            {
                if (!c.dead && c.onEnableCalled && !c.started)
                {
                    c.started = true;
                    object result = SendMessage(c, "Start", null, false);
                    System.Collections.IEnumerator routine = result as System.Collections.IEnumerator;
                    if (routine != null && c is MonoBehaviour && !c.dead)
                    {
                        ((MonoBehaviour)c).StartCoroutine(routine);
                    }
                }
            }
        }

        /// <summary>Sends a frame message (Update, LateUpdate, FixedUpdate) to every running, started component.</summary>
        internal static void SendToAll(string message)
        {
            // Components are visited in creation order, and Script Execution Order settings play
            // no part. In Unity, those settings decide which scripts receive these calls first.
            foreach (Component c in components.ToArray())
            {
                if (!c.dead && c.onEnableCalled && c.started)
                {
                    SendMessage(c, message, null, false);
                }
            }
        }

        #endregion

        #region Messages

        /// <summary>Finds methods named like a message (any visibility, base classes too), most derived first.</summary>
        internal static MethodInfo FindMethod(Type type, string name, int argCount)
        {
            Dictionary<string, MethodInfo[]> byName;
            if (!messages.TryGetValue(type, out byName))
            {
                byName = new Dictionary<string, MethodInfo[]>();
                messages[type] = byName;
            }
            MethodInfo[] found;
            if (!byName.TryGetValue(name, out found))
            {
                found = new MethodInfo[2];
                for (Type k = type; k != null && k != typeof(Object) && k != typeof(object); k = k.BaseType)
                {
                    foreach (MethodInfo m in k.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        int n = m.GetParameters().Length;
                        if (m.Name == name && n < 2 && found[n] == null && !m.IsAbstract && !m.ContainsGenericParameters)
                        {
                            found[n] = m;
                        }
                    }
                }
                byName[name] = found;
            }
            return found[argCount];
        }

        /// <summary>Calls a message method on the target if it has one; exceptions are logged as Unity does.</summary>
        internal static object SendMessage(object target, string name, object arg, bool hasArg)
        {
            MethodInfo m = null;
            object[] args = null;
            if (hasArg)
            {
                m = FindMethod(target.GetType(), name, 1);
                if (m != null && (arg == null || m.GetParameters()[0].ParameterType.IsInstanceOfType(arg)))
                {
                    args = new[] { arg };
                }
                else
                {
                    m = null;
                }
            }
            if (m == null)
            {
                m = FindMethod(target.GetType(), name, 0);
            }
            if (m == null)
            {
                return null;
            }
            try
            {
                return m.Invoke(target, args);
            }
            catch (TargetInvocationException e)
            {
                LogException(e.InnerException ?? e);
            }
            catch (Exception e)
            {
                LogException(e);
            }
            return null;
        }

        /// <summary>Whether the target has a message method of that name.</summary>
        internal static bool HasMessage(object target, string name)
        {
            return FindMethod(target.GetType(), name, 0) != null || FindMethod(target.GetType(), name, 1) != null;
        }

        /// <summary>Invokes each handler of an event, logging exceptions instead of stopping.</summary>
        internal static void Guard(Action handlers)
        {
            foreach (Delegate d in handlers.GetInvocationList())
            {
                try
                {
                    ((Action)d)();
                }
                catch (Exception e)
                {
                    LogException(e);
                }
            }
        }

        internal static void LogException(Exception e) => Debug.LogException(e);

        #endregion

        #region Destruction

        internal static void QueueDestroy(Object obj, float t)
        {
            if (t > 0f)
            {
                delayedDestroy.Add(new KeyValuePair<Object, double>(obj, Time.Now + t));
            }
            else if (!destroyQueue.Contains(obj))
            {
                destroyQueue.Add(obj);
            }
        }

        /// <summary>End of frame: objects given to Destroy (and delayed ones now due) really go.</summary>
        internal static void FlushDestroyed()
        {
            for (int i = 0; i < delayedDestroy.Count; i++)
            {
                if (Time.Now >= delayedDestroy[i].Value - 1e-5)
                {
                    QueueDestroy(delayedDestroy[i].Key, 0f);
                    delayedDestroy.RemoveAt(i--);
                }
            }
            while (destroyQueue.Count > 0)
            {
                Object[] batch = destroyQueue.ToArray();
                destroyQueue.Clear();
                foreach (Object o in batch)
                {
                    DestroyNow(o);
                }
            }
            components.RemoveAll(c => c.dead);
            Objects.RemoveAll(g => g.dead);
        }

        /// <summary>Destroys now: OnDisable, OnDestroy, then the object compares equal to null.</summary>
        internal static void DestroyNow(Object obj)
        {
            if (obj.dead)
            {
                return;
            }
            GameObject go = obj as GameObject;
            Component comp = obj as Component;
            if (go != null)
            {
                List<GameObject> tree = Subtree(go);
                foreach (GameObject g in tree)
                {
                    foreach (Component c in g.components.ToArray())
                    {
                        if (c.onEnableCalled && !c.dead)
                        {
                            c.onEnableCalled = false;
                            SendMessage(c, "OnDisable", null, false);
                        }
                    }
                }
                foreach (GameObject g in tree)
                {
                    foreach (Component c in g.components.ToArray())
                    {
                        Kill(c);
                    }
                    g.dead = true;
                }
                Transform parent = go.transform.parent;
                if (parent != null)
                {
                    parent.children.Remove(go.transform);
                }
            }
            else if (comp != null)
            {
                if (comp is Transform)
                {
                    Debug.LogError("Destroying the transform component is not allowed.");
                    return;
                }
                if (comp.onEnableCalled)
                {
                    comp.onEnableCalled = false;
                    SendMessage(comp, "OnDisable", null, false);
                }
                Kill(comp);
                comp.go.components.Remove(comp);
            }
            else
            {
                obj.dead = true;
            }
        }

        private static void Kill(Component c)
        {
            if (c.dead)
            {
                return;
            }
            MonoBehaviour mb = c as MonoBehaviour;
            if (mb != null)
            {
                Coroutines.StopAll(mb);
            }
            if (c.awakeCalled)
            {
                SendMessage(c, "OnDestroy", null, false);
            }
            if (mb != null)
            {
                Coroutines.CancelInvokes(mb, null);
            }
            c.dead = true;
        }

        /// <summary>Destroys the active scene's objects (scene change).</summary>
        internal static void UnloadActiveScene()
        {
            foreach (GameObject go in Objects.ToArray())
            {
                if (!go.dead && go.sceneData == SceneManager.Active && go.transform.parent == null)
                {
                    DestroyNow(go);
                }
            }
            components.RemoveAll(c => c.dead);
            Objects.RemoveAll(g => g.dead);
        }

        /// <summary>Destroys everything (Host.Reset).</summary>
        internal static void DestroyEverything()
        {
            deferDepth = 0;
            deferred.Clear();
            foreach (GameObject go in Objects.ToArray())
            {
                if (!go.dead && go.transform.parent == null)
                {
                    DestroyNow(go);
                }
            }
            foreach (GameObject go in Objects)
            {
                go.dead = true;
            }
            foreach (Component c in components)
            {
                c.dead = true;
            }
            Objects.Clear();
            components.Clear();
            destroyQueue.Clear();
            delayedDestroy.Clear();
            Coroutines.Clear();
        }

        #endregion
    }
}
