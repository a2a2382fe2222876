/*
 * Plays and stops effects by name. Each call scans the effects array and acts on every entry whose
 * key matches and whose object exists, so duplicate keys affect all their objects. An effect is
 * played by switching its object off and on again, which restarts anything that runs when the
 * object is enabled.
 */
using UnityEngine;
public class EffectPlay : Singleton<EffectPlay>
{
    public EffectChars[] effects;
    public void Play(string key)
    {
        foreach (EffectChars e in effects)
        {
            if (e.key == key && e.obj)
            {
                // Turning an already active object off first makes the following SetActive(true) a
                // real re-enable rather than no change.
                if (e.obj.activeSelf)
                {
                    e.obj.SetActive(false);
                }
                e.obj.SetActive(true);
            }

        }

    }
    public void Play(string key, Vector3 position)
    {
        foreach (EffectChars e in effects)
        {
            if (e.key == key && e.obj)
            {
                // The object is turned off before it moves, so it starts again at the new position
                // instead of continuing from the old one.
                e.obj.SetActive(false);
                e.obj.transform.position = position;
                e.obj.SetActive(true);
            }

        }

    }
    public  void Play(string key, Transform message)
    {
        foreach (EffectChars e in effects)
        {
            if (e.key == key && e.obj)
            { 
                e.obj.SetActive(false);
                // World position is copied, but the angles are copied as local Euler angles, so
                // the rotation matches in world space only when both parents share orientation.
                e.obj.transform.position = message.position;
                e.obj.transform.localEulerAngles = message.localEulerAngles;
                e.obj.SetActive(true);
            }


        }
    }
    public  void Stop(string key)
    {
        foreach (EffectChars e in effects)
        {
            if (e.key == key && e.obj&& e.obj.activeSelf)
            {
                e.obj.SetActive(false);
            }

        }
    }
    /// <summary>
    /// Like the keyed Stop, this skips entries with no object.
    /// </summary>
    public  void Stop()
    {
        foreach (EffectChars e in effects)
        {
            if (e.obj)
            {
                e.obj.SetActive(false);
            }
        }
    }
}
/// <summary>
/// Inspector pair linking a lookup key to the effect object that Play and Stop toggle.
/// </summary>
[System.Serializable]
public class EffectChars
{
    public string key;
    public GameObject obj;
}
