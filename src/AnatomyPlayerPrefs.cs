/// <summary>
/// Keeps a few app settings in Unity PlayerPrefs through static properties, and each setter saves
/// right after it writes. feedback_info is stored as the integer 1 or 0 and reads true only for
/// exactly 1, so a missing key reads false. Call checkFirstInit before reading these settings. When
/// the firstAnatomyInit flag is not 1, it turns feedback on, sets the flag, and gives all three
/// exercise settings the value "Digestive/10/5".
/// </summary>
public class AnatomyPlayerPrefs {
	
	public static bool feedback_info
	{
		get
		{
			return ((UnityEngine.PlayerPrefs.GetInt("FeedbackInfo") == 1) ? true : false);
        }
		set
		{
			UnityEngine.PlayerPrefs.SetInt("FeedbackInfo", value ? 1 : 0); 
			UnityEngine.PlayerPrefs.Save();
        }
    }

	public static string FindSettingsExercise
	{
		get
		{
			return UnityEngine.PlayerPrefs.GetString("FindSettingsExercise");
		}
		set
		{
			UnityEngine.PlayerPrefs.SetString("FindSettingsExercise",value);
			UnityEngine.PlayerPrefs.Save();
		}
	}

	public static string TestSettingsExercise
	{
		get
		{
			return UnityEngine.PlayerPrefs.GetString("TestSettingsExercise");
		}
		set
		{
			UnityEngine.PlayerPrefs.SetString("TestSettingsExercise",value);
			UnityEngine.PlayerPrefs.Save();
		}
	}

	public static string QuizSettingsExercise
	{
		get
		{
			return UnityEngine.PlayerPrefs.GetString("QuizSettingsExercise");
		}
		set
		{
			UnityEngine.PlayerPrefs.SetString("QuizSettingsExercise",value);
			UnityEngine.PlayerPrefs.Save();
		}
	}

	public static void checkFirstInit()
	{
		if (UnityEngine.PlayerPrefs.GetInt("firstAnatomyInit") != 1)
		{
			feedback_info = true;
			UnityEngine.PlayerPrefs.SetInt ("firstAnatomyInit", 1);
			FindSettingsExercise = "Digestive/10/5";
			TestSettingsExercise = "Digestive/10/5";
			QuizSettingsExercise = "Digestive/10/5";
			UnityEngine.PlayerPrefs.Save();

		}
	}

}
