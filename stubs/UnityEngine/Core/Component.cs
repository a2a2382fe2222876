// Plain stand-in for part of Unity's engine, written for this project: Component, Behaviour, MonoBehaviour.
using System;
using System.Collections;

namespace UnityEngine
{
    /// <summary>Something attached to a GameObject.</summary>
    public class Component : Object
    {
        internal GameObject go;
        internal bool awakeCalled;
        internal bool onEnableCalled;
        internal bool started;
        internal bool deferred;

        public GameObject gameObject => go;

        public Transform transform => ReferenceEquals(go, null) ? null : go.transform;

        public string tag
        {
            get => go.tag;
            set => go.tag = value;
        }

        internal override string GetName() => ReferenceEquals(go, null) ? base.GetName() : go.name;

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

        /// <summary>Called on the clone after Instantiate copied the fields, before Awake.</summary>
        protected internal virtual void OnCloned(Component source, Func<Object, Object> map)
        {
        }

        public T GetComponent<T>() => go.GetComponent<T>();

        public Component GetComponent(Type type) => go.GetComponent(type);

        public Component GetComponent(string type) => go.GetComponent(type);

        public T[] GetComponents<T>() => go.GetComponents<T>();

        public T GetComponentInChildren<T>(bool includeInactive = false) => go.GetComponentInChildren<T>(includeInactive);

        public T[] GetComponentsInChildren<T>(bool includeInactive = false) => go.GetComponentsInChildren<T>(includeInactive);

        public T GetComponentInParent<T>(bool includeInactive = false) => go.GetComponentInParent<T>(includeInactive);

        public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
        {
            go.SendMessage(methodName, value, options);
        }
    }

    /// <summary>A component that can be enabled and disabled.</summary>
    public class Behaviour : Component
    {
        internal bool enabledValue = true;

        public bool enabled
        {
            get => enabledValue;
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

        public bool isActiveAndEnabled => onEnableCalled;
    }

    /// <summary>Base of the game's scripts: messages, coroutines and Invoke.</summary>
    public class MonoBehaviour : Behaviour
    {
        public Coroutine StartCoroutine(IEnumerator routine) => Coroutines.Start(this, routine, null);

        public Coroutine StartCoroutine(string methodName) => StartCoroutine(methodName, null);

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

        public void StopAllCoroutines() => Coroutines.StopAll(this);

        public void StopCoroutine(Coroutine routine)
        {
            if (routine != null)
            {
                routine.Stop();
            }
        }

        /// <summary>
        /// Only the one-shot Invoke is offered, and the rate of -1 makes it run once. This stub has
        /// no InvokeRepeating or IsInvoking, which Unity's MonoBehaviour has.
        /// </summary>
        public void Invoke(string methodName, float time) => Coroutines.AddInvoke(this, methodName, time, -1f);

        public void CancelInvoke() => Coroutines.CancelInvokes(this, null);

        public void CancelInvoke(string methodName) => Coroutines.CancelInvokes(this, methodName);
    }
}
