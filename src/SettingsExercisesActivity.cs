/*
 * Lets the user choose a body system, a time per question and a number of questions for the
 * exercise type chosen in AnatomyExerciseMenuActivity, then starts ExerciseManagerActivity with
 * those values. init restores the last choices from a "system/time/count" string stored in
 * AnatomyPlayerPrefs for each exercise type. If nothing usable is stored, it falls back to
 * digestive, 10 and 5, and setupExercise clamps the values and sets the up/down selector arrows.
 * Awake wires the GUI buttons and popups to handlers by method name, and each handler keeps
 * currentTime, currentNumberQuestions and the arrow states within ExerciseManagerActivity's limits
 * and getMaxQuestions. aceptMethod attaches the exercise manager to the 3D viewer, and a coroutine
 * loads the system, saves the settings and opens the exercise before this screen closes.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SettingsExercisesActivity : Activity
{
	#region Instance
	protected static SettingsExercisesActivity _instance = null;
	#endregion
	#region DEFINITIONS
	private SettingsExercisesGUI settingsExercisesGUI_Control;
	private List<GameObject> listBtnSystems;
	/// <summary>
	/// Time per question, moved in steps of 5 between ExerciseManagerActivity.TIME_MIN and
	/// TIME_MAX.
	/// </summary>
	private int currentTime;
	/// <summary>
	/// Question count, moved by 1 between ExerciseManagerActivity.NUM_MIN and getMaxQuestions for
	/// the chosen system.
	/// </summary>
	private int currentNumberQuestions;
	private PopupScript popupTimer;
	private PopupScript popupQuestions;
	/// <summary>
	/// True when the excretory system is chosen; the count is then fixed at its maximum and
	/// popupNQuestionMethod ignores presses.
	/// </summary>
	private bool blockNumberQuestions;
	private AnatomySharedData.TYPE_SYSTEM tSystemExercise; // System selected
	#endregion

	#region PUBLIC_METHODS
	public static SettingsExercisesActivity getInstance(){
		if (!_instance) {
			_instance = new GameObject ("SettingsExercises").AddComponent< SettingsExercisesActivity>();	
			ActivityManager.getInstance ().register (_instance);
			moveToActivitiesGroup (_instance);
		}
		return _instance;	
	}

	/// <summary>
	/// Always returns true; the exercise type is read first so that the matching saved settings
	/// string is used.
	/// </summary>
	public override bool init(){
		// aqui se pone toda la inicialización de los elementos gui por realizar
		settingsExercisesGUI_Control.show(); //Show gui
		AnatomySharedData.TYPE_EXERCISE type_exercise = AnatomyExerciseMenuActivity.getInstance ().SelectedExercise;
		settingsExercisesGUI_Control.showSettings (type_exercise);

		// An exercise type not listed below leaves this empty, which leads to the default
		// settings.
		string playerprefs = string.Empty;
		switch (type_exercise) {
		case AnatomySharedData.TYPE_EXERCISE.FIND_EXERCISE:
			playerprefs = AnatomyPlayerPrefs.FindSettingsExercise;
			break;
		case AnatomySharedData.TYPE_EXERCISE.TEST_EXERCISE:
			playerprefs = AnatomyPlayerPrefs.TestSettingsExercise;
			break;
		case AnatomySharedData.TYPE_EXERCISE.QUIZ_EXERCISE:
			playerprefs = AnatomyPlayerPrefs.QuizSettingsExercise;
			break;
		}
		blockNumberQuestions = false;
		if (playerprefs != string.Empty) {
			// A stored value such as "<system name>/15/8" gives three parts: the system looked up
			// by name, time 15 and count 8. int.Parse throws if a numeric part is not an integer.
			string[] values = playerprefs.Split ('/');
			if (values != null) {
				if (values.Length == 3) {
					AnatomySharedData.TYPE_SYSTEM tsystem = AnatomySharedData.getSystemByName (values [0]);
					int Timer = int.Parse (values [1]);
					int nquestions = int.Parse (values [2]);
					setupExercise (tsystem, Timer, nquestions);

					// Restoring the excretory system also locks the question-count popup, as
					// handleQuestions does when it is picked.
					if (tsystem == AnatomySharedData.TYPE_SYSTEM.EXCRETORY_SYSTEM) {
						blockNumberQuestions = true;
					}
				}
				else {
					//valores por defecto
					setupExercise (AnatomySharedData.TYPE_SYSTEM.DIGESTIVE_SYSTEM, 10, 5);
				}
			} else {
				setupExercise (AnatomySharedData.TYPE_SYSTEM.DIGESTIVE_SYSTEM, 10, 5);
			}
		} else {
			setupExercise (AnatomySharedData.TYPE_SYSTEM.DIGESTIVE_SYSTEM, 10, 5);
		}

		settingsExercisesGUI_Control.alignValues();
		settingsExercisesGUI_Control.unBlockAceptButton ();
		AnatomyBarActivity.instance.Location = AnatomyBarActivity.LocationBar.SETTINGS_EXERCISE_LOC;
		setState = State.OPENED;
		return true;
	}
	/// <summary>
	/// Only the count is clamped, to getMaxQuestions; a saved 12 with a maximum of 9 becomes 9 and
	/// disables the up arrow. The time is shown as given, with its arrows set by comparing it
	/// against TIME_MAX and TIME_MIN.
	/// </summary>
	private void setupExercise(AnatomySharedData.TYPE_SYSTEM typeSystemSelected,int timeEachQuestion, int numberQuestions){
		tSystemExercise = typeSystemSelected;
		settingsExercisesGUI_Control.toggleButtonSystem (tSystemExercise);

		currentTime = timeEachQuestion;
		settingsExercisesGUI_Control.setTimer (currentTime);
		if (currentTime == ExerciseManagerActivity.TIME_MAX) {
			settingsExercisesGUI_Control.setTimerSelectorUp(false);
			settingsExercisesGUI_Control.setTimerSelectorDown(true);
		}else if (currentTime == ExerciseManagerActivity.TIME_MIN) {
			settingsExercisesGUI_Control.setTimerSelectorUp(true);
			settingsExercisesGUI_Control.setTimerSelectorDown(false);
		}else {
			settingsExercisesGUI_Control.setTimerSelectorUp(true);
			settingsExercisesGUI_Control.setTimerSelectorDown(true);
		}

		int maxQuestions = getMaxQuestions (typeSystemSelected);

		currentNumberQuestions = numberQuestions;

		if (numberQuestions > maxQuestions) {
			currentNumberQuestions = maxQuestions;
		}

		settingsExercisesGUI_Control.setNumberQuestions (currentNumberQuestions);
		if (currentNumberQuestions == maxQuestions) {
			settingsExercisesGUI_Control.setNumberQuestionsSelectorUp (false);
			settingsExercisesGUI_Control.setNumberQuestionsSelectorDown (true);
		}else if(currentNumberQuestions == ExerciseManagerActivity.NUM_MIN){
			settingsExercisesGUI_Control.setNumberQuestionsSelectorUp(true);
			settingsExercisesGUI_Control.setNumberQuestionsSelectorDown (false);
		}else {
			settingsExercisesGUI_Control.setNumberQuestionsSelectorUp(true);
			settingsExercisesGUI_Control.setNumberQuestionsSelectorDown (true);
		}
	}
	public override bool finish(){
		if(_state == State.CLOSED || _state == State.CLOSING){
			return false;
		}
		settingsExercisesGUI_Control.hide ();
		setState = State.CLOSED;
		return true;
	}

	#endregion

	#region PRIVATE_METHODS

	/// <summary>
	/// Handler names passed here must match public method names in this class, because the GUI
	/// calls them by name on this GameObject.
	/// </summary>
	void Awake()
	{
		settingsExercisesGUI_Control = GameObject.Find("SettingsExercisesGUI").GetComponent<SettingsExercisesGUI>();		
		settingsExercisesGUI_Control.configureSystemButtons (transform.gameObject, "respiratoryMethod","skeletalMethod",
			"muscularMethod","digestiveMethod","excretoryMethod","centralMethod");
		settingsExercisesGUI_Control.configureAllButtons (transform.gameObject, "aceptMethod",
			"upTimerMethod", "downTimerMethod","UpNQuestionsMethod","DownNQuestionsMethod");
		settingsExercisesGUI_Control.configurePopupButtons (transform.gameObject, "popupTimerMethod","popupNQuestionMethod");
		popupTimer = settingsExercisesGUI_Control.popupTimer.GetComponent<PopupScript> ();
		// Closing either popup hides it and realigns the displayed values.
		popupTimer.OnPopupClose += new PopupScript.onPopupClose (handlePopupTimerClose);
		popupQuestions = settingsExercisesGUI_Control.popupNQuestions.GetComponent<PopupScript> ();
		popupQuestions.OnPopupClose += new PopupScript.onPopupClose (handlePopupQuestionClose);
	}

	public void respiratoryMethod(){
		tSystemExercise = AnatomySharedData.TYPE_SYSTEM.RESPIRATORY_SYSTEM;
		handleQuestions ();
	}

	public void skeletalMethod(){
		tSystemExercise = AnatomySharedData.TYPE_SYSTEM.SKELETAL_SYSTEM;
		handleQuestions ();
	}

	public void muscularMethod(){
		tSystemExercise = AnatomySharedData.TYPE_SYSTEM.MUSCULAR_SYSTEM;
		handleQuestions ();
	}

	public void digestiveMethod(){
		tSystemExercise = AnatomySharedData.TYPE_SYSTEM.DIGESTIVE_SYSTEM;
		handleQuestions ();
	}

	public void excretoryMethod(){
		tSystemExercise = AnatomySharedData.TYPE_SYSTEM.EXCRETORY_SYSTEM;
		handleQuestions ();
	}
	public void centralMethod(){
		tSystemExercise = AnatomySharedData.TYPE_SYSTEM.CENTRAL_NERVOUS_SYSTEM;
		handleQuestions ();
	}

	/// <summary>
	/// Runs after a system button sets tSystemExercise. For excretory the count is forced to that
	/// system's maximum. For other systems a count at or above the new maximum is cut down to it,
	/// so a count of 10 on a system with maximum 6 becomes 6 with the up arrow off; otherwise only
	/// the arrows are updated.
	/// </summary>
	void handleQuestions(){
		SoundManagerActivity.instance.PlaySound (SoundManagerActivity.toggle,0f,false,1f);
		settingsExercisesGUI_Control.toggleButtonSystem (tSystemExercise);
		int maxQuestions = getMaxQuestions(tSystemExercise);

		if (tSystemExercise == AnatomySharedData.TYPE_SYSTEM.EXCRETORY_SYSTEM) {
			blockNumberQuestions = true;
			currentNumberQuestions = maxQuestions;
			settingsExercisesGUI_Control.setNumberQuestions (currentNumberQuestions);
			settingsExercisesGUI_Control.alignValues ();
		}else {
			blockNumberQuestions = false;
			if (currentNumberQuestions >= maxQuestions) {
				currentNumberQuestions = maxQuestions;
				settingsExercisesGUI_Control.setNumberQuestions (currentNumberQuestions);
				settingsExercisesGUI_Control.setNumberQuestionsSelectorDown (true);
				settingsExercisesGUI_Control.setNumberQuestionsSelectorUp (false);
				settingsExercisesGUI_Control.alignValues ();
			}
			else if(currentNumberQuestions > ExerciseManagerActivity.NUM_MIN) {
				settingsExercisesGUI_Control.setNumberQuestionsSelectorDown (true);
				settingsExercisesGUI_Control.setNumberQuestionsSelectorUp (true);
			}
			else {
				settingsExercisesGUI_Control.setNumberQuestionsSelectorDown (false);
				settingsExercisesGUI_Control.setNumberQuestionsSelectorUp (true);
			} 
		}

	}

	/// <summary>
	/// Order matters: the viewer is reinitialised and the exercise manager attached and given its
	/// type before the coroutine configures and opens it.
	/// </summary>
	public void aceptMethod(){

		AnatomyBarActivity.instance.LoadConfiguration (true, 0, false); // load arrows back button to bar
		//Limpiar en caso de que exista un ExerciseManager anterior
		Visor3DActivity.getInstance().init ();
		Visor3DActivity.getInstance().attach (ExerciseManagerActivity.getInstance ());
		ExerciseManagerActivity.getInstance ().TypeExercise = AnatomyExerciseMenuActivity.getInstance ().SelectedExercise;

		SoundManagerActivity.instance.PlaySound (SoundManagerActivity.button,0f,false,1f);
		StartCoroutine ("waitAccept");
	}
	IEnumerator waitAccept(){
		//Show Loading
		MainActivity.getInstance ().Loading_GUI.showLoadingSystem (tSystemExercise,false);
		// The short wait gives the loading screen a frame to appear before the system is loaded.
		yield return new WaitForSeconds (0.1f);
		//Activar el system en el manager de Visor3D
		MainActivity.getInstance ().managerVisor.loadMainSystem (tSystemExercise,true);

		ExerciseManagerActivity.getInstance ().setDuration (currentTime);
		ExerciseManagerActivity.getInstance ().setNumExercises (currentNumberQuestions);

		string system = AnatomySharedData.getNameSystem (tSystemExercise);
		// Saves the same "system/time/count" format that init parses; for example, time 15 and
		// count 8 are stored as the system name + "/15/8".
		string valueKey = system +"/"+currentTime.ToString()+"/"+currentNumberQuestions.ToString ();
		switch (AnatomyExerciseMenuActivity.getInstance ().SelectedExercise) {
		case AnatomySharedData.TYPE_EXERCISE.FIND_EXERCISE:
			AnatomyPlayerPrefs.FindSettingsExercise = valueKey;
			break;
		case AnatomySharedData.TYPE_EXERCISE.TEST_EXERCISE:
			AnatomyPlayerPrefs.TestSettingsExercise = valueKey;
			break;
		case AnatomySharedData.TYPE_EXERCISE.QUIZ_EXERCISE:
			AnatomyPlayerPrefs.QuizSettingsExercise = valueKey;
			break;
		}
		// The accept button stays blocked until the next init calls unBlockAceptButton.
		settingsExercisesGUI_Control.blockAceptButton ();

		// The exercise manager gets its system before its init runs; finish then hides this
		// screen.
		ExerciseManagerActivity.getInstance ().SelectedSystem = tSystemExercise;
		ExerciseManagerActivity.getInstance ().init ();
		finish ();
	}

	/// <summary>
	/// Adds 5 while the result stays below TIME_MAX; otherwise it snaps to TIME_MAX and turns the
	/// up arrow off. For example, TIME_MAX−3 plus 5 would overshoot, so the value becomes TIME_MAX.
	/// </summary>
	public void upTimerMethod(){
		SoundManagerActivity.instance.PlaySound (SoundManagerActivity.button,0f,false,1f);
		if (currentTime + 5 < ExerciseManagerActivity.TIME_MAX) {
			currentTime += 5;
			settingsExercisesGUI_Control.setTimerSelectorDown (true);
		}
		else {
			currentTime = ExerciseManagerActivity.TIME_MAX;
			settingsExercisesGUI_Control.setTimerSelectorUp (false);
		}
		settingsExercisesGUI_Control.setTimer (currentTime);
	}

	/// <summary>
	/// Takes 5 off while the result stays above TIME_MIN; otherwise it snaps to TIME_MIN and turns
	/// the down arrow off.
	/// </summary>
	public void downTimerMethod(){
		SoundManagerActivity.instance.PlaySound (SoundManagerActivity.button,0f,false,1f);
		if (currentTime - 5 > ExerciseManagerActivity.TIME_MIN) {
			currentTime -= 5;
			settingsExercisesGUI_Control.setTimerSelectorUp (true);
		}
		else {
			currentTime = ExerciseManagerActivity.TIME_MIN;
			settingsExercisesGUI_Control.setTimerSelectorDown (false);
		}
		settingsExercisesGUI_Control.setTimer (currentTime);
	}
	/// <summary>
	/// Maximum = system size from managerMBUs minus the number of exceptions for that system; the
	/// quiz exercise asks for the size with the flag set to true.
	/// </summary>
	private int getMaxQuestions(AnatomySharedData.TYPE_SYSTEM tSystemSelected){
		int maxQuestions = 0;
		if (AnatomyExerciseMenuActivity.getInstance ().SelectedExercise == AnatomySharedData.TYPE_EXERCISE.QUIZ_EXERCISE) {
			maxQuestions = MainActivity.getInstance().managerMBUs.getSystemSize(tSystemSelected,true) - 
				MainActivity.getInstance ().managerMBUs.getSystemExceptions (tSystemSelected).Length;
		} else {
			maxQuestions = MainActivity.getInstance().managerMBUs.getSystemSize(tSystemSelected,false) -
				MainActivity.getInstance ().managerMBUs.getSystemExceptions (tSystemSelected).Length;
		}
		return maxQuestions;
	}

	/// <summary>
	/// Adds 1 up to the maximum for the current system and turns the up arrow off once the maximum
	/// is reached.
	/// </summary>
	public void UpNQuestionsMethod(){
		SoundManagerActivity.instance.PlaySound (SoundManagerActivity.button,0f,false,1f);
		int maxQuestions = getMaxQuestions(tSystemExercise);
		Debug.Log ("max cuestion " + maxQuestions);
		if (currentNumberQuestions < maxQuestions) {
			currentNumberQuestions += 1;
			settingsExercisesGUI_Control.setNumberQuestionsSelectorDown (true);
		}else {
			currentNumberQuestions = maxQuestions;
		}
		if (currentNumberQuestions == maxQuestions) {
			settingsExercisesGUI_Control.setNumberQuestionsSelectorUp (false);
		}
		settingsExercisesGUI_Control.setNumberQuestions(currentNumberQuestions);
	}

	public void DownNQuestionsMethod(){
		SoundManagerActivity.instance.PlaySound (SoundManagerActivity.button,0f,false,1f);
		// A count of NUM_MIN+1 or less snaps to NUM_MIN and turns the down arrow off; a higher
		// count just drops by 1.
		if (currentNumberQuestions - 1 > ExerciseManagerActivity.NUM_MIN) {
			currentNumberQuestions -= 1;
			settingsExercisesGUI_Control.setNumberQuestionsSelectorUp (true);
		}else {
			currentNumberQuestions = ExerciseManagerActivity.NUM_MIN;
			settingsExercisesGUI_Control.setNumberQuestionsSelectorDown (false);
		}
		settingsExercisesGUI_Control.setNumberQuestions(currentNumberQuestions);
	}

	/// <summary>
	/// Opening the timer popup closes the question-count popup, so only one of the two is open at a
	/// time.
	/// </summary>
	public void popupTimerMethod(){
		SoundManagerActivity.instance.PlaySound (SoundManagerActivity.button,0f,false,1f);
		settingsExercisesGUI_Control.enablePopupNQuestions (false);
		settingsExercisesGUI_Control.enablePopupTimer (true);
	}

	public void popupNQuestionMethod(){
		// Does nothing, not even the click sound, while the excretory system locks the count.
		if (!blockNumberQuestions) {
			SoundManagerActivity.instance.PlaySound (SoundManagerActivity.button,0f,false,1f);
			settingsExercisesGUI_Control.enablePopupNQuestions (true);
			settingsExercisesGUI_Control.enablePopupTimer (false);
		}
	}

	public void handlePopupTimerClose(){
		settingsExercisesGUI_Control.enablePopupTimer (false);
		settingsExercisesGUI_Control.alignValues ();
	}

	public void handlePopupQuestionClose(){
		settingsExercisesGUI_Control.enablePopupNQuestions (false);
		settingsExercisesGUI_Control.alignValues ();
	}
	#endregion
}
