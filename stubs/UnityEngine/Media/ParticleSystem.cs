// Plain stand-in for part of Unity's engine (ParticleSystem), written for this project.
// No particles exist: only whether the system is playing, paused or stopped is kept.
using System;

namespace UnityEngine
{
    /// <summary>A particle effect's play state, as Unity's ParticleSystem (Play/Stop/Pause/Clear include children by default).</summary>
    public class ParticleSystem : Component
    {
        private bool m_Playing;
        private bool m_Paused;

        public bool playOnAwake = true;

        public void Play() => Play(true);

        public void Play(bool withChildren)
        {
            foreach (ParticleSystem p in Targets(withChildren))
            {
                p.m_Playing = true;
                p.m_Paused = false;
            }
        }

        public void Stop() => Stop(true);

        public void Stop(bool withChildren)
        {
            foreach (ParticleSystem p in Targets(withChildren))
            {
                p.m_Playing = false;
                p.m_Paused = false;
            }
        }

        private ParticleSystem[] Targets(bool withChildren)
        {
            if (!withChildren)
            {
                return new[] { this };
            }
            return GetComponentsInChildren<ParticleSystem>(true);
        }

        private void OnEnable()
        {
            if (playOnAwake)
            {
                m_Playing = true;
                m_Paused = false;
            }
        }

        private void OnDisable()
        {
            m_Playing = false;
            m_Paused = false;
        }

        protected internal override void OnCloned(Component source, Func<Object, Object> map)
        {
            base.OnCloned(source, map);
            m_Playing = false;
            m_Paused = false;
        }
    }
}
