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

        /// <summary>Length in seconds.</summary>
        public float length { get { return m_Length; } }

        /// <summary>Host-only (scene builders and tests; the game never calls it): sets the clip's length in seconds.</summary>
        public void SetLength(float seconds)
        {
            m_Length = Math.Max(0f, seconds);
        }

        /// <summary>Creates a clip of lengthSamples samples at frequency Hz (length = lengthSamples / frequency).</summary>
        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
        {
            AudioClip clip = new AudioClip();
            clip.name = name;
            clip.m_Length = frequency > 0 ? (float)lengthSamples / frequency : 0f;
            return clip;
        }
    }

    /// <summary>
    /// Plays clips: a clip "plays" for its length in real (unscaled) time, as audio ignores Time.timeScale;
    /// a looping one plays until stopped. Each start prints "[sound] CLIPNAME".
    /// </summary>
    public class AudioSource : Behaviour
    {
        private bool m_Playing;
        private bool m_Paused;
        private double m_Start;      // unscaled time the clip's position 0 corresponds to
        private double m_PausedAt;   // clip position while paused
        private double m_OneShotEnd = double.NegativeInfinity;

        /// <summary>The clip Play plays.</summary>
        public AudioClip clip;
        /// <summary>Whether Play loops the clip.</summary>
        public bool loop;
        /// <summary>Play the clip when the source becomes enabled (Unity's default is true).</summary>
        public bool playOnAwake = true;
        /// <summary>Volume 0..1.</summary>
        public float volume = 1f;
        /// <summary>Pitch (1 is normal); playback speed follows it.</summary>
        public float pitch = 1f;
        /// <summary>Silences the source (sounds still count as playing).</summary>
        public bool mute;
        /// <summary>0 for 2D, 1 for 3D.</summary>
        public float spatialBlend;

        private static double Now
        {
            get { return Time.unscaledTime; }
        }

        private float Rate
        {
            get { return Math.Abs(pitch) > 0f ? Math.Abs(pitch) : 0f; }
        }

        /// <summary>True while the clip (or a one-shot) is playing.</summary>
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

        /// <summary>Playback position in seconds.</summary>
        public float time
        {
            get
            {
                if (clip == null || (!m_Playing && !m_Paused))
                {
                    return 0f;
                }
                double pos = Position();
                if (loop && clip.length > 0f)
                {
                    pos %= clip.length;
                }
                return (float)Math.Min(pos, clip.length);
            }
            set
            {
                if (m_Paused)
                {
                    m_PausedAt = value;
                }
                else
                {
                    m_Start = Now - value / Math.Max(Rate, 1e-6f);
                }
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

        /// <summary>Plays the clip from the start (prints "[sound] CLIPNAME").</summary>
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

        /// <summary>Plays a clip over whatever plays, without changing clip (prints "[sound] CLIPNAME").</summary>
        public void PlayOneShot(AudioClip clip)
        {
            PlayOneShot(clip, 1f);
        }

        /// <summary>Plays a clip over whatever plays at a volume scale (prints "[sound] CLIPNAME").</summary>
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

        /// <summary>Stops the clip and one-shots.</summary>
        public void Stop()
        {
            m_Playing = false;
            m_Paused = false;
            m_OneShotEnd = double.NegativeInfinity;
        }

        /// <summary>Pauses the clip.</summary>
        public void Pause()
        {
            if (m_Playing && !m_Paused)
            {
                m_PausedAt = Position();
                m_Paused = true;
            }
        }

        /// <summary>Resumes a paused clip.</summary>
        public void UnPause()
        {
            if (m_Paused)
            {
                m_Paused = false;
                m_Start = Now - m_PausedAt / Math.Max(Rate, 1e-6f);
            }
        }

        /// <summary>Plays a clip once at a point in the world (prints "[sound] CLIPNAME").</summary>
        public static void PlayClipAtPoint(AudioClip clip, Vector3 position)
        {
            PlayClipAtPoint(clip, position, 1f);
        }

        /// <summary>Plays a clip once at a point in the world at a volume (prints "[sound] CLIPNAME").</summary>
        public static void PlayClipAtPoint(AudioClip clip, Vector3 position, float volume)
        {
            if (clip != null)
            {
                Host.Print("[sound] " + clip.name);
            }
        }

        private void OnEnable()
        {
            if (playOnAwake && clip != null)
            {
                Play();
            }
        }

        private void OnDisable()
        {
            Stop();
        }

        /// <summary>A clone does not go on with the original's playback.</summary>
        protected internal override void OnCloned(Component source, Func<Object, Object> map)
        {
            base.OnCloned(source, map);
            Stop();
        }
    }
}
