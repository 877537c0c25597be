/*
 * Runs the exercise menu screen, which offers three exercise types: find, test and quiz. A single
 * instance is created lazily on its own GameObject and registered with ActivityManager. Awake
 * looks up the buttons, their tweens and their labels by child name, and binds each button to a
 * handler. init shows the GUI and restarts the button tweens. While the menu is open, Update
 * rewrites every label from Language each frame. Each handler records the chosen exercise, sends
 * an analytics screen, opens SettingsExercisesActivity and then closes this menu.
 */
using UnityEngine;

public class AnatomyExerciseMenuActivity : BaseExerciseMenuActivity
{
	private GameObject findButton;
	private TweenScale findTweenScale;
	private UILabel findlbl;
	/// <summary>
	/// Sheet name passed to Language.Get for the three button labels. The header title reads from
	/// the "General" sheet instead.
	/// </summary>
	private string languageSheetFigures = "Anatomy_General";

	private GameObject testButton;
	private TweenScale testTweenScale;
	private UILabel testlbl;

	private GameObject quizButton;
	private TweenScale quizTweenScale;
	private UILabel quizlbl;
	
	private UILabel titlelbl;

	public GoogleAnalyticsV3 googleAnalytics;
	

	/// <summary>
	/// Holds the last exercise picked. Each button handler sets it before
	/// SettingsExercisesActivity.init runs.
	/// </summary>
	AnatomySharedData.TYPE_EXERCISE selectedExercise;
    public AnatomySharedData.TYPE_EXERCISE SelectedExercise {
		get{
			return selectedExercise;
		}
		set{
			selectedExercise=value;
		}
	}
	
	protected static AnatomyExerciseMenuActivity _instance;
	
	public static AnatomyExerciseMenuActivity getInstance()
	{
		if(_instance == null)
		{
			// AddComponent on a new active GameObject runs Awake at once, so setupGUIObject has
			// finished before the instance is registered.
			_instance = new GameObject("ExerciseMenu").gameObject.AddComponent<AnatomyExerciseMenuActivity>();
			ActivityManager.getInstance().register(_instance);

			//moving the instance to the prefab parent of all activities.
			Activity.moveToActivitiesGroup(_instance);
		}
		return _instance;
	}
	
	// Use this for initialization
	void Awake ()
	{
		setupGUIObject();
		// Requires a scene object named "GAv3". Without it, GetComponent is called on null and
		// Awake fails.
		googleAnalytics = GameObject.Find("GAv3").GetComponent<GoogleAnalyticsV3>();
	}
	
	void Start ()	
	{
	}
	
	protected void setupGUIObject()
	{
		exerciseMenuGUI = GameObject.Find("ExerciseMenuGUI").GetComponent<ExerciseMenuGUI>();
		
		
		SetColors(new Color32(223,137,19,255),new Color32(246,178,33,255),new Color32(246,178,33,255),new Color32(153,53,43,255));


		// Every lookup below depends on these exact child names under ExerciseMenuGUI. A renamed
		// node leaves the field unset or throws here.
		findButton = exerciseMenuGUI.transform.FindChildByName("FindButton").gameObject;
		
		findTweenScale = findButton.transform.FindChildByName("contentTween").GetComponent<TweenScale>();
		
		findlbl = findButton.transform.FindChildByName("contentTween").FindChildByName("textLabel").GetComponent<UILabel>();
		
		// The handler is named by a string, so it must keep matching the private method's name
		// exactly.
		exerciseMenuGUI.configureButton(findButton,this.gameObject,"findButtonMethod");
		
		
		testButton = exerciseMenuGUI.transform.FindChildByName("TestButton").gameObject;
		testTweenScale = testButton.transform.FindChildByName("contentTween").GetComponent<TweenScale>();

		// Reaches the same contentTween/textLabel node as the find path, starting from the tween's
		// transform instead of the button.
		testlbl = testTweenScale.transform.FindChildByName("textLabel").GetComponent<UILabel>();

		exerciseMenuGUI.configureButton(testButton,this.gameObject,"testButtonMethod");
		
		quizButton = exerciseMenuGUI.transform.FindChildByName("QuizButton").gameObject;
		quizTweenScale = quizButton.transform.FindChildByName("contentTween").GetComponent<TweenScale>();
		quizlbl = quizTweenScale.transform.FindChildByName("textLabel").GetComponent<UILabel>();

		exerciseMenuGUI.configureButton(quizButton,this.gameObject,"quizButtonMethod");
		
		titlelbl = exerciseMenuGUI.transform.FindChildByName("HeaderLabel").GetComponent<UILabel>();

	}
	
	public override bool init()
	{
		
		// Opening an already open or opening menu is refused, which leaves the GUI and tweens
		// untouched.
		if(_state==State.OPENED || _state == State.OPENING)
			return false;
		
		
		
		exerciseMenuGUI.show();
		startBtnAnimations();
		AnatomyBarActivity.instance.Location= AnatomyBarActivity.LocationBar.MENU_EXERCISE_LOC;
		
		
		
		
		
		
		setState= State.OPENED;
		return true;
	}

	
	
	void Update () 
	{

		// Labels are refreshed every frame, so a language change shows while the menu stays open.
		if(state==State.OPENED)
		{
			findlbl.text = Language.Get("titleFindExercise",languageSheetFigures).ToUpper();
			testlbl.text = Language.Get("titleTestExercise",languageSheetFigures).ToUpper();
			quizlbl.text = Language.Get("titleQuizExercise",languageSheetFigures).ToUpper();
			titlelbl.text = Language.Get("exercise","General").ToUpper();
		}
		
	}
	
	
	public override bool finish()
	{
		// A second close request returns false without hiding the GUI again.
		if(_state == State.CLOSED || _state == State.CLOSING)
			return false;
			
		exerciseMenuGUI.hide();
		
		setState= State.CLOSED;
		return true;
	}
	
	
	
	public void startBtnAnimations()
	{
		
		// The tween is reset before it is enabled, so it replays from its start each time the menu
		// opens.
		findTweenScale.ResetToBeginning();
		findTweenScale.enabled=true;
		
		
		testTweenScale.ResetToBeginning();
		testTweenScale.enabled=true;
		
		
		quizTweenScale.ResetToBeginning();
		quizTweenScale.enabled=true;
		
		
		
		
	}



		
		
	    /// <summary>
	    /// Order matters: the selection is stored before the settings activity is initialised. The
	    /// analytics name is built from the enum's name, for example "Exercise Config
	    /// FIND_EXERCISE".
	    /// </summary>
	    private void findButtonMethod()
	    {
		
			SoundManagerActivity.instance.PlaySound(
			SoundManagerActivity.change_menu);
			selectedExercise = AnatomySharedData.TYPE_EXERCISE.FIND_EXERCISE;
			Analytics.GetInstance().SendScreen("Exercise Config " + AnatomySharedData.TYPE_EXERCISE.FIND_EXERCISE);
			SettingsExercisesActivity.getInstance().init();
			exerciseMenuGUI.hide();
			
		    AnatomyBarActivity.instance.LoadConfiguration(true);
		    
			
			finish();
			

	}
			private void testButtonMethod()
	{
		
			SoundManagerActivity.instance.PlaySound(
			SoundManagerActivity.change_menu);
			selectedExercise = AnatomySharedData.TYPE_EXERCISE.TEST_EXERCISE;
			Analytics.GetInstance().SendScreen("Exercise Config " + AnatomySharedData.TYPE_EXERCISE.TEST_EXERCISE);
			SettingsExercisesActivity.getInstance().init();
			exerciseMenuGUI.hide();
			
		    AnatomyBarActivity.instance.LoadConfiguration(true);
		    
			finish();
			
			
			
			
	}
	
private void quizButtonMethod()
	{
		
			SoundManagerActivity.instance.PlaySound(
			SoundManagerActivity.change_menu);
			selectedExercise = AnatomySharedData.TYPE_EXERCISE.QUIZ_EXERCISE;
			Analytics.GetInstance().SendScreen("Exercise Config " + AnatomySharedData.TYPE_EXERCISE.QUIZ_EXERCISE);
			SettingsExercisesActivity.getInstance().init();
			exerciseMenuGUI.hide();
			
		    AnatomyBarActivity.instance.LoadConfiguration(true);
		    
			
			finish();
			
			
			
	}
	}
