using System.ComponentModel;
using System.Reflection;
using UnityEngine;

/// <summary>
/// Plays the game's sounds: effects, guide voices, one looping effect and the background music,
/// each on its own AudioSource. Effect clips are loaded from Resources by their Description,
/// guide voices by their name.
/// </summary>
public static class SoundPlayManager
{
    private const string EffectPath = "Sounds/Effect/";
    private const string GuidePath = "Sounds/Guide/";
    private const string BackgroundPath = "Sounds/Background/背景音乐";

    private static GameObject soundObject;
    private static AudioSource effectSource;
    private static AudioSource guideSource;
    private static AudioSource loopSource;
    private static AudioSource backgroundSource;

    /// <summary>
    /// The sources live on one object kept across scenes; it is made again if it was destroyed.
    /// </summary>
    private static void InitSources()
    {
        if (soundObject != null)
        {
            return;
        }
        soundObject = new GameObject("SoundPlayManager");
        Object.DontDestroyOnLoad(soundObject);
        effectSource = soundObject.AddComponent<AudioSource>();
        guideSource = soundObject.AddComponent<AudioSource>();
        loopSource = soundObject.AddComponent<AudioSource>();
        loopSource.loop = true;
        backgroundSource = soundObject.AddComponent<AudioSource>();
        backgroundSource.loop = true;
    }

    /// <summary>
    /// The clip of the effect, named by its Description.
    /// </summary>
    public static AudioClip GetEffectSound(PartyEffectSounds sound)
    {
        FieldInfo _field = typeof(PartyEffectSounds).GetField(sound.ToString());
        DescriptionAttribute _description = _field.GetCustomAttribute<DescriptionAttribute>();
        return Resources.Load<AudioClip>(EffectPath + (_description != null ? _description.Description : sound.ToString()));
    }

    /// <summary>
    /// Plays the effect over whatever else plays; returns the clip's length in seconds.
    /// </summary>
    public static float PlayEffectSound(PartyEffectSounds sound)
    {
        InitSources();
        AudioClip _clip = GetEffectSound(sound);
        effectSource.PlayOneShot(_clip);
        return _clip.length;
    }

    /// <summary>
    /// Plays the guide voice, cutting off the one before; returns the clip's length in seconds.
    /// </summary>
    public static float PlayGuideSound(PartyGuideSounds sound)
    {
        InitSources();
        AudioClip _clip = Resources.Load<AudioClip>(GuidePath + sound.ToString());
        guideSource.Stop();
        guideSource.clip = _clip;
        guideSource.Play();
        return _clip.length;
    }

    /// <summary>
    /// Loops the effect until StopLoopEffectSound, replacing the loop before.
    /// </summary>
    public static void PlayLoopEffectSound(PartyEffectSounds sound)
    {
        InitSources();
        loopSource.Stop();
        loopSource.clip = GetEffectSound(sound);
        loopSource.Play();
    }

    public static void StopLoopEffectSound()
    {
        InitSources();
        loopSource.Stop();
    }

    /// <summary>
    /// Loops the game's background music.
    /// </summary>
    public static void PlayBackgroundSound()
    {
        PlayBackgroundSound(Resources.Load<AudioClip>(BackgroundPath));
    }

    /// <summary>
    /// Loops the clip as the background music; the same clip already playing goes on.
    /// </summary>
    public static void PlayBackgroundSound(AudioClip clip)
    {
        InitSources();
        if (backgroundSource.clip == clip && backgroundSource.isPlaying)
        {
            return;
        }
        backgroundSource.Stop();
        backgroundSource.clip = clip;
        backgroundSource.Play();
    }

    public static void StopBackgroundSound()
    {
        InitSources();
        backgroundSource.Stop();
    }
}
