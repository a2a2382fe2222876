using System.Text.Json;
using UnityEngine;

/// <summary>
/// Saved values kept in PlayerPrefs under their keys; lists and dictionaries are stored as JSON.
/// </summary>
public static class PartyDataTool
{
    /// <summary>
    /// The object saved under the key, read back as the type of the default value; the default
    /// when nothing is saved.
    /// </summary>
    public static object GetObject(string key, object defaultValue)
    {
        if (!PlayerPrefs.HasKey(key))
        {
            return defaultValue;
        }
        return JsonSerializer.Deserialize(PlayerPrefs.GetString(key), defaultValue.GetType());
    }

    public static void SetObject(string key, object value)
    {
        PlayerPrefs.SetString(key, JsonSerializer.Serialize(value, value.GetType()));
        PlayerPrefs.Save();
    }

    public static bool GetBool(string key)
    {
        return GetBool(key, false);
    }

    public static bool GetBool(string key, bool defaultValue)
    {
        return PlayerPrefs.GetInt(key, defaultValue ? 1 : 0) == 1;
    }

    public static void SetBool(string key, bool value)
    {
        PlayerPrefs.SetInt(key, value ? 1 : 0);
        PlayerPrefs.Save();
    }

    public static int GetInt(string key)
    {
        return PlayerPrefs.GetInt(key, 0);
    }

    public static void SetInt(string key, int value)
    {
        PlayerPrefs.SetInt(key, value);
        PlayerPrefs.Save();
    }

    public static string GetString(string key, string defaultValue)
    {
        return PlayerPrefs.GetString(key, defaultValue);
    }

    public static void SetString(string key, string value)
    {
        PlayerPrefs.SetString(key, value);
        PlayerPrefs.Save();
    }
}
