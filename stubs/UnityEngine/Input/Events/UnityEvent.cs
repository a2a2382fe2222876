// A plain stand-in for part of Unity's engine (UnityEngine.Events), written for this project.
using System.Collections.Generic;

namespace UnityEngine.Events
{
    /// <summary>A callback without arguments.</summary>
    public delegate void UnityAction();

    /// <summary>A callback with one argument.</summary>
    public delegate void UnityAction<T0>(T0 arg0);

    /// <summary>A callback with two arguments.</summary>
    public delegate void UnityAction<T0, T1>(T0 arg0, T1 arg1);

    /// <summary>A callback with three arguments.</summary>
    public delegate void UnityAction<T0, T1, T2>(T0 arg0, T1 arg1, T2 arg2);

    /// <summary>A callback with four arguments.</summary>
    public delegate void UnityAction<T0, T1, T2, T3>(T0 arg0, T1 arg1, T2 arg2, T3 arg3);

    /// <summary>Base of the events: a list of listeners added from code.</summary>
    public abstract class UnityEventBase
    {
        public abstract void RemoveAllListeners();
    }

    /// <summary>Keeps listeners in order; Invoke calls them in the order they were added, on a copy of the list so a listener may add or remove listeners.</summary>
    public abstract class UnityEventCore<TAction> : UnityEventBase where TAction : class
    {
        /// <summary>The listeners, in the order they were added.</summary>
        protected readonly List<TAction> m_Listeners = new List<TAction>();

        public void AddListener(TAction call)
        {
            if (call != null)
            {
                m_Listeners.Add(call);
            }
        }

        public override void RemoveAllListeners() => m_Listeners.Clear();

        /// <summary>A copy of the listeners to call.</summary>
        protected TAction[] Snapshot() => m_Listeners.ToArray();
    }

    /// <summary>An event without arguments.</summary>
    [System.Serializable]
    public class UnityEvent : UnityEventCore<UnityAction>
    {
        public void Invoke()
        {
            UnityAction[] calls = Snapshot();
            for (int i = 0; i < calls.Length; i++)
            {
                calls[i]();
            }
        }
    }

    /// <summary>An event with one argument.</summary>
    [System.Serializable]
    public class UnityEvent<T0> : UnityEventCore<UnityAction<T0>>
    {
        public void Invoke(T0 arg0)
        {
            UnityAction<T0>[] calls = Snapshot();
            for (int i = 0; i < calls.Length; i++)
            {
                calls[i](arg0);
            }
        }
    }

    /// <summary>An event with two arguments.</summary>
    [System.Serializable]
    public class UnityEvent<T0, T1> : UnityEventCore<UnityAction<T0, T1>>
    {
        public void Invoke(T0 arg0, T1 arg1)
        {
            UnityAction<T0, T1>[] calls = Snapshot();
            for (int i = 0; i < calls.Length; i++)
            {
                calls[i](arg0, arg1);
            }
        }
    }
}
