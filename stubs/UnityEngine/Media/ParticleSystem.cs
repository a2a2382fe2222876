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

        /// <summary>Whether the system starts playing when its object becomes active (Unity's default is true).</summary>
        public bool playOnAwake = true;

        /// <summary>True while playing (not paused, not stopped).</summary>
        public bool isPlaying { get { return m_Playing && !m_Paused && Active; } }

        /// <summary>True when stopped.</summary>
        public bool isStopped { get { return !m_Playing && !m_Paused; } }

        /// <summary>True when paused.</summary>
        public bool isPaused { get { return m_Paused; } }

        private bool Active
        {
            get { return gameObject.activeInHierarchy; }
        }

        /// <summary>Starts (or resumes) the system and its child systems.</summary>
        public void Play()
        {
            Play(true);
        }

        /// <summary>Starts (or resumes) the system, and its child systems when withChildren.</summary>
        public void Play(bool withChildren)
        {
            foreach (ParticleSystem p in Targets(withChildren))
            {
                p.m_Playing = true;
                p.m_Paused = false;
            }
        }

        /// <summary>Stops the system and its child systems.</summary>
        public void Stop()
        {
            Stop(true);
        }

        /// <summary>Stops the system, and its child systems when withChildren.</summary>
        public void Stop(bool withChildren)
        {
            foreach (ParticleSystem p in Targets(withChildren))
            {
                p.m_Playing = false;
                p.m_Paused = false;
            }
        }

        /// <summary>Pauses the system and its child systems.</summary>
        public void Pause()
        {
            Pause(true);
        }

        /// <summary>Pauses the system, and its child systems when withChildren.</summary>
        public void Pause(bool withChildren)
        {
            foreach (ParticleSystem p in Targets(withChildren))
            {
                if (p.m_Playing)
                {
                    p.m_Paused = true;
                }
            }
        }

        /// <summary>Removes all particles (nothing to remove here).</summary>
        public void Clear()
        {
        }

        /// <summary>Removes all particles (nothing to remove here).</summary>
        public void Clear(bool withChildren)
        {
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

        /// <summary>A clone starts from its own play-on-awake state.</summary>
        protected internal override void OnCloned(Component source, Func<Object, Object> map)
        {
            base.OnCloned(source, map);
            m_Playing = false;
            m_Paused = false;
        }
    }
}
