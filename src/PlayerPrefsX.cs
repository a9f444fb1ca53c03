using UnityEngine;
/// <summary>
/// PlayerPrefs Extension
/// Extends Unity3D's built-in PlayerPrefs with additional data types other than int, float, and string.
/// </summary>
public class PlayerPrefsX
{
    /// <summary>
    /// Set a bool value for the preference with the given name.
    /// </summary>
    public static void SetBool(string name, bool booleanValue)
    {
        PlayerPrefs.SetInt(name, booleanValue ? 1 : 0);
    }

    /// <summary>
    /// Get a bool value for the preference with the given name.
    /// </summary>
    public static bool GetBool(string name)
    {
        return PlayerPrefs.GetInt(name) == 1 ? true : false;
    }

    /// <summary>
    /// Get a bool value for the preference with the given name and a default value.
    /// </summary>
    public static bool GetBool(string name, bool defaultValue)
    {
        // Without HasKey, a missing key would read as 0 and always give false, never the default.
        if (PlayerPrefs.HasKey(name))
        {
            return GetBool(name);
        }

        return defaultValue;
    }

}
