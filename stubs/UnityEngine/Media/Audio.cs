// Plain stand-in for part of Unity's engine (AudioClip, AudioSource), written for this project.
// Nothing is heard: a sound that starts prints "[sound] CLIPNAME" through Host.Print.
using System;

namespace UnityEngine
{
    /// <summary>A sound asset: a name and a length (1 second unless a builder sets it).</summary>
    public sealed class AudioClip : Object
    {
        private float m_Length = 1f;

        private AudioClip()
        {
        }

        public float length => m_Length;

        /// <summary>Host-only (scene builders and tests; the game never calls it): sets the clip's length in seconds.</summary>
        public void SetLength(float seconds) => m_Length = Math.Max(0f, seconds);
    }

    /// <summary>Plays clips: a clip "plays" for its length in real (unscaled) time, as audio ignores Time.timeScale; a looping one plays until stopped.</summary>
    public class AudioSource : Behaviour
    {
        private bool m_Playing;
        private bool m_Paused;
        private double m_Start;      // unscaled time the clip's position 0 corresponds to
        private double m_PausedAt;   // clip position while paused
        private double m_OneShotEnd = double.NegativeInfinity;

        public AudioClip clip;
        public bool loop;
        public bool playOnAwake = true;
        public float volume = 1f;
        public float pitch = 1f;
        public bool mute;
        public float spatialBlend;

        private static double Now => Time.unscaledTime;

        private float Rate => Math.Abs(pitch) > 0f ? Math.Abs(pitch) : 0f;

        public bool isPlaying
        {
            get
            {
                if (!isActiveAndEnabled)
                {
                    return false;
                }
                if (Now < m_OneShotEnd)
                {
                    return true;
                }
                if (!m_Playing || m_Paused || clip == null)
                {
                    return false;
                }
                return loop || Position() < clip.length;
            }
        }

        private double Position()
        {
            if (m_Paused)
            {
                return m_PausedAt;
            }
            return (Now - m_Start) * Rate;
        }

        public void Play()
        {
            if (clip == null || !isActiveAndEnabled)
            {
                return;
            }
            m_Playing = true;
            m_Paused = false;
            m_Start = Now;
            Host.Print("[sound] " + clip.name);
        }

        public void PlayOneShot(AudioClip clip) => PlayOneShot(clip, 1f);

        public void PlayOneShot(AudioClip clip, float volumeScale)
        {
            if (clip == null || !isActiveAndEnabled)
            {
                return;
            }
            double end = Now + clip.length / Math.Max(Rate, 1e-6f);
            if (end > m_OneShotEnd)
            {
                m_OneShotEnd = end;
            }
            Host.Print("[sound] " + clip.name);
        }

        public void Stop()
        {
            m_Playing = false;
            m_Paused = false;
            m_OneShotEnd = double.NegativeInfinity;
        }

        public void Pause()
        {
            if (m_Playing && !m_Paused)
            {
                m_PausedAt = Position();
                m_Paused = true;
            }
        }

        /// <summary>Resumes a paused clip from where it paused; does nothing otherwise.</summary>
        public void UnPause()
        {
            if (m_Playing && m_Paused)
            {
                m_Start = Now - m_PausedAt / Math.Max(Rate, 1e-6f);
                m_Paused = false;
            }
        }

        private void OnEnable()
        {
            if (playOnAwake && clip != null)
            {
                Play();
            }
        }

        private void OnDisable() => Stop();

        protected internal override void OnCloned(Component source, Func<Object, Object> map)
        {
            base.OnCloned(source, map);
            Stop();
        }
    }
}
