using UnityEngine;

// The game's "secure" PlayerPrefs: its own key space beside the plain PlayerPrefs keys.
public static class SPlayerPrefs
{
    const string Prefix = "SPP_";

    public static int GetInt(string key, int def)
    {
        return PlayerPrefs.GetInt(Prefix + key, def);
    }

    public static void SetInt(string key, int value)
    {
        PlayerPrefs.SetInt(Prefix + key, value);
    }

    public static float GetFloat(string key)
    {
        return PlayerPrefs.GetFloat(Prefix + key);
    }

    public static void SetFloat(string key, float value)
    {
        PlayerPrefs.SetFloat(Prefix + key, value);
    }
}
