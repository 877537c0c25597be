using UnityEngine;

/// <summary>Preferences <c>AppPlayerPrefs</c> of the application, kept in PlayerPrefs</summary>
public class AppPlayerPrefs
{
    /// <summary>
    /// Language used the first time
    /// </summary>
    public const string DEFAULT_LANGUAGE = "EN";

    /// <summary>
    /// Sets the default values the first time the application runs
    /// </summary>
    public static void checkFirstInit()
    {
        if (PlayerPrefs.GetInt("firstAppInit") != 1)
        {
            PlayerPrefs.SetInt("firstAppInit", 1);
            if (!PlayerPrefs.HasKey("language"))
                PlayerPrefs.SetString("language", DEFAULT_LANGUAGE);
            PlayerPrefs.SetInt("AR", 0);
            PlayerPrefs.Save();
        }
    }

    /// <summary>
    /// Code of the language of the texts ("EN", "AR"...)
    /// </summary>
    public static string language
    {
        get
        {
            string value = PlayerPrefs.GetString("language");
            return string.IsNullOrEmpty(value) ? DEFAULT_LANGUAGE : value;
        }
        set
        {
            PlayerPrefs.SetString("language", value);
            PlayerPrefs.Save();
        }
    }

    /// <summary>
    /// Whether augmented reality is on
    /// </summary>
    public static bool AR
    {
        get
        {
            return PlayerPrefs.GetInt("AR") == 1;
        }
        set
        {
            PlayerPrefs.SetInt("AR", value ? 1 : 0);
            PlayerPrefs.Save();
        }
    }
}
