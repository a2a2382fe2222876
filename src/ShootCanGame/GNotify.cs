using System;
using System.Collections.Generic;

namespace ShootCanGame
{
    /// <summary>
    /// A channel of named notices that watchers subscribe to.
    /// </summary>
    public class GNotify
    {
        /// <summary>
        /// The game's channel.
        /// </summary>
        public static readonly GNotify GAME = new GNotify();

        private Dictionary<string, Action> m_watchers = new Dictionary<string, Action>();

        /// <summary>
        /// Calls the action on each notice of that name.
        /// </summary>
        public void Watch(string name, Action action)
        {
            m_watchers.TryGetValue(name, out Action _actions);
            m_watchers[name] = _actions + action;
        }

        public void Unwatch(string name, Action action)
        {
            if (m_watchers.TryGetValue(name, out Action _actions))
            {
                m_watchers[name] = _actions - action;
            }
        }

        /// <summary>
        /// Sends the notice to its watchers.
        /// </summary>
        public void Send(string name)
        {
            if (m_watchers.TryGetValue(name, out Action _actions) && _actions != null)
            {
                _actions();
            }
        }
    }
}
