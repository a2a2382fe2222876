// Plain stand-in for part of Unity's engine, written for this project: Component, Behaviour, MonoBehaviour.
using System;
using System.Collections;

namespace UnityEngine
{
    /// <summary>
    /// Something attached to a GameObject. The engine sends messages (Awake, OnEnable, Start, Update, LateUpdate,
    /// FixedUpdate, OnDisable, OnDestroy) by name to every component that declares them, any visibility.
    /// </summary>
    public class Component : Object
    {
        internal GameObject go;
        internal bool awakeCalled;
        internal bool onEnableCalled;
        internal bool started;
        internal bool deferred;

        /// <summary>The object this component is attached to.</summary>
        public GameObject gameObject
        {
            get { return go; }
        }

        /// <summary>The object's Transform.</summary>
        public Transform transform
        {
            get { return ReferenceEquals(go, null) ? null : go.transform; }
        }

        /// <summary>The object's tag.</summary>
        public string tag
        {
            get { return go.tag; }
            set { go.tag = value; }
        }

        internal override string GetName()
        {
            return ReferenceEquals(go, null) ? base.GetName() : go.name;
        }

        internal override void SetName(string value)
        {
            if (ReferenceEquals(go, null))
            {
                base.SetName(value);
            }
            else
            {
                go.name = value;
            }
        }

        /// <summary>
        /// Called on the clone after Instantiate copied the fields, before Awake: a component with internal
        /// state of its own deep-copies it here; map turns an object of the original hierarchy into its clone.
        /// </summary>
        protected internal virtual void OnCloned(Component source, Func<Object, Object> map)
        {
        }

        /// <summary>Whether the object's tag matches.</summary>
        public bool CompareTag(string tag)
        {
            return go.tag == tag;
        }

        /// <summary>See GameObject.GetComponent.</summary>
        public T GetComponent<T>()
        {
            return go.GetComponent<T>();
        }

        /// <summary>See GameObject.GetComponent.</summary>
        public Component GetComponent(Type type)
        {
            return go.GetComponent(type);
        }

        /// <summary>See GameObject.GetComponent.</summary>
        public Component GetComponent(string type)
        {
            return go.GetComponent(type);
        }

        /// <summary>See GameObject.TryGetComponent.</summary>
        public bool TryGetComponent<T>(out T component)
        {
            return go.TryGetComponent(out component);
        }

        /// <summary>See GameObject.GetComponents.</summary>
        public T[] GetComponents<T>()
        {
            return go.GetComponents<T>();
        }

        /// <summary>See GameObject.GetComponents.</summary>
        public Component[] GetComponents(Type type)
        {
            return go.GetComponents(type);
        }

        /// <summary>See GameObject.GetComponentInChildren.</summary>
        public T GetComponentInChildren<T>(bool includeInactive = false)
        {
            return go.GetComponentInChildren<T>(includeInactive);
        }

        /// <summary>See GameObject.GetComponentInChildren.</summary>
        public Component GetComponentInChildren(Type type, bool includeInactive = false)
        {
            return go.GetComponentInChildren(type, includeInactive);
        }

        /// <summary>See GameObject.GetComponentsInChildren.</summary>
        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            return go.GetComponentsInChildren<T>(includeInactive);
        }

        /// <summary>See GameObject.GetComponentsInChildren.</summary>
        public Component[] GetComponentsInChildren(Type type, bool includeInactive = false)
        {
            return go.GetComponentsInChildren(type, includeInactive);
        }

        /// <summary>See GameObject.GetComponentInParent.</summary>
        public T GetComponentInParent<T>(bool includeInactive = false)
        {
            return go.GetComponentInParent<T>(includeInactive);
        }

        /// <summary>See GameObject.GetComponentsInParent.</summary>
        public T[] GetComponentsInParent<T>(bool includeInactive = false)
        {
            return go.GetComponentsInParent<T>(includeInactive);
        }

        /// <summary>See GameObject.SendMessage.</summary>
        public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
        {
            go.SendMessage(methodName, value, options);
        }
    }

    /// <summary>A component that can be enabled and disabled.</summary>
    public class Behaviour : Component
    {
        internal bool enabledValue = true;

        /// <summary>Enabled behaviours get Update calls; changing it sends OnEnable/OnDisable.</summary>
        public bool enabled
        {
            get { return enabledValue; }
            set
            {
                if (enabledValue == value)
                {
                    return;
                }
                enabledValue = value;
                Engine.ApplyState(this);
            }
        }

        /// <summary>Enabled and on an active object.</summary>
        public bool isActiveAndEnabled
        {
            get { return onEnableCalled; }
        }
    }

    /// <summary>Base of the game's scripts: messages, coroutines and Invoke.</summary>
    public class MonoBehaviour : Behaviour
    {
        /// <summary>Starts a coroutine; it runs at once up to its first yield.</summary>
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            return Coroutines.Start(this, routine, null);
        }

        /// <summary>Starts the coroutine method of that name (can be stopped by name).</summary>
        public Coroutine StartCoroutine(string methodName)
        {
            return StartCoroutine(methodName, null);
        }

        /// <summary>Starts the coroutine method of that name with one argument.</summary>
        public Coroutine StartCoroutine(string methodName, object value)
        {
            System.Reflection.MethodInfo m = Engine.FindMethod(GetType(), methodName, value == null ? 0 : 1)
                ?? Engine.FindMethod(GetType(), methodName, value == null ? 1 : 0);
            if (m == null)
            {
                Debug.LogError("Coroutine '" + methodName + "' couldn't be started!");
                return null;
            }
            object[] args = m.GetParameters().Length == 1 ? new[] { value } : null;
            IEnumerator routine;
            try
            {
                routine = m.Invoke(this, args) as IEnumerator;
            }
            catch (System.Reflection.TargetInvocationException e)
            {
                Engine.LogException(e.InnerException ?? e);
                return null;
            }
            return routine == null ? null : Coroutines.Start(this, routine, methodName);
        }

        /// <summary>Stops the coroutine running that enumerator.</summary>
        public void StopCoroutine(IEnumerator routine)
        {
            Coroutines.Stop(this, routine);
        }

        /// <summary>Stops a coroutine.</summary>
        public void StopCoroutine(Coroutine routine)
        {
            if (routine != null)
            {
                routine.Stop();
            }
        }

        /// <summary>Stops the coroutines started by that method name.</summary>
        public void StopCoroutine(string methodName)
        {
            Coroutines.Stop(this, methodName);
        }

        /// <summary>Stops every coroutine of this behaviour.</summary>
        public void StopAllCoroutines()
        {
            Coroutines.StopAll(this);
        }

        /// <summary>Calls the named method after time seconds (game time).</summary>
        public void Invoke(string methodName, float time)
        {
            Coroutines.AddInvoke(this, methodName, time, -1f);
        }

        /// <summary>Calls the named method after time seconds, then every repeatRate seconds.</summary>
        public void InvokeRepeating(string methodName, float time, float repeatRate)
        {
            Coroutines.AddInvoke(this, methodName, time, repeatRate);
        }

        /// <summary>Cancels every Invoke of this behaviour.</summary>
        public void CancelInvoke()
        {
            Coroutines.CancelInvokes(this, null);
        }

        /// <summary>Cancels the Invokes of that method.</summary>
        public void CancelInvoke(string methodName)
        {
            Coroutines.CancelInvokes(this, methodName);
        }

        /// <summary>Whether any Invoke of this behaviour is pending.</summary>
        public bool IsInvoking()
        {
            return Coroutines.IsInvoking(this, null);
        }

        /// <summary>Whether an Invoke of that method is pending.</summary>
        public bool IsInvoking(string methodName)
        {
            return Coroutines.IsInvoking(this, methodName);
        }

        /// <summary>Logs a message (Debug.Log).</summary>
        public static void print(object message)
        {
            Debug.Log(message);
        }
    }
}
