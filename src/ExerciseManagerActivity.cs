/*
 * Runs a timed anatomy exercise of find, test or quiz type as a lazily created singleton activity.
 * init waits one frame, resets the 3D visor and builds a new question list, then nextExercise
 * shows each question and restarts a per-question countdown. An answer reaches checkResult from
 * the observer update, from a test option button, or from the countdown running out. checkResult
 * plays a sound, shows the outcome, updates the points and schedules CoroutineEndExercise, which
 * pauses and then calls endExercise. endExercise either advances current_question and starts the
 * next question, or shows the final count, sends analytics and freezes the visor. The coroutines
 * share the seconds, duration and exercise fields, and several coroutines and GUI callbacks are
 * started or wired by their method names as strings.
 */
using System.Collections;
using System.Collections.Generic;

using UnityEngine;


using CD;
using GUI;
using Labels;

/// <summary>
/// Acts both as an Activity with the init/finish lifecycle and as an Observer whose update callback
/// triggers answer checking for the current question.
/// </summary>
public class ExerciseManagerActivity : Activity, Observer
{
    //activity control variables
    protected static ExerciseManagerActivity _instance;

    //managers variables
    private ExercisesGUI ExerciseGUI_Control;

    //system variables
    private AnatomySharedData.TYPE_EXERCISE typeExercise;
    /// <summary>
    /// System whose parts are asked about; init pushes it to SystemSelectorActivity, and it also
    /// drives question building, the localization section names and the test camera distance.
    /// </summary>
    private AnatomySharedData.TYPE_SYSTEM selectedSystem;

    /// <summary>
    /// Inclusive bounds in seconds enforced by setDuration; NUM_MIN and NUM_MAX are not applied by
    /// setNumExercises.
    /// </summary>
    public const int TIME_MIN = 10;
    public const int TIME_MAX = 30;
    public const int NUM_MIN = 5;
    public const int NUM_MAX = 100;

    //exercise variables
    private int duration = 5;
    /// <summary>
    /// Seconds left on the current question. CountdownTimer resets it from duration, checkResult
    /// stores it as time_for_solution, and a timeout leaves it at 0, which nextButtonMethod tests.
    /// </summary>
    private int seconds = 5;
    /// <summary>
    /// Set to true only when the last question is done and the final count is shown; finish and
    /// initExercise clear it.
    /// </summary>
    private bool isShownResult = false;
    private bool onHome = false;
    /// <summary>
    /// Delay before endExercise; CoroutineEndExercise overwrites it with the time passed from
    /// checkResult for each of the three exercise types.
    /// </summary>
    private float pause_time_at_end_of_exercise = 2.0f;
    /// <summary>
    /// Questions per run, passed to the Exercise constructor and shown as the total in the question
    /// counter.
    /// </summary>
    private int num_exercises = 4;
    /// <summary>
    /// Replaced with a fresh Exercise on every initExercise, so a retry builds a new question list.
    /// </summary>
    private Exercise exercise;

    //ActivityInterface
    private object _observable;

    //material correct
    private Material correct_material;
    //material incorrect
    private Material incorrect_material;
    //material selected for test
    private Material test_selected_material;

    //gets & sets
    public AnatomySharedData.TYPE_EXERCISE TypeExercise
    {
        get { return typeExercise; }
        set { typeExercise = value; }
    }

    public AnatomySharedData.TYPE_SYSTEM SelectedSystem
    {
        get { return selectedSystem; }
        set { selectedSystem = value; }
    }

    public bool IsShownResult
    {
        get { return isShownResult; }
    }

    //getInstance ExerciseManagerActivity
    public static ExerciseManagerActivity getInstance()
    {
        // Creating the GameObject runs Awake during AddComponent, so the GUI reference and
        // materials are loaded before the instance is registered with ActivityManager.
        if (ExerciseManagerActivity._instance == null)
        {
            // Create GameObject and add attach dynamically
            ExerciseManagerActivity._instance = 
                new GameObject("ExerciseManager").AddComponent<ExerciseManagerActivity>();
            ActivityManager.getInstance().register(ExerciseManagerActivity._instance);
            Activity.moveToActivitiesGroup(ExerciseManagerActivity._instance);
        }
        return ExerciseManagerActivity._instance;
    }

    #region Observer Methods

    public void setObservable(Observable observable)
    {
        _observable = observable;
    }

    public void update(object obj = null)
    {
        // Ignores notifications once closing or closed, so no result is judged after the exercise
        // has left the screen.
        if ((_state == State.CLOSED) || ((_state == State.CLOSING)))
            return;

        // Passes false. For find and quiz the outcome is taken from the visor hits instead, while
        // for the test type a call that is not a timeout is counted as incorrect.
        checkResult(false);
    }

    #endregion

    public override bool init()
    {
        // Only an already opened activity is refused; a closing or closed one is opened again.
        if (_state == State.OPENED)
            return false;

        // Question setup is deferred by one frame through waitForInit, so it runs after init
        // returns and after the state below is set to OPENED.
        this.StartCoroutine(waitForInit());

        #region MATCH GESTURES ARguides
        // On AR platforms the play prompt is closed and the visor is switched to non-AR mode and
        // pose before the exercise starts.
        if (Platform.AR())
        {
            ClickPlayActivity.instance.finish();

            AugmentedRealityActivity.instance.toggleMode("noAR");
            Visor3DActivity.getInstance().poseBody("noAR");
            Visor3DActivity.getInstance().attachToMarker2(false);
        }
        #endregion

        //set actual system selected
        SystemSelectorActivity.getInstance().SelectedSystem = selectedSystem;

        AnatomyBarActivity.instance.Location = AnatomyBarActivity.LocationBar.EXERCISE_LOC;

        unfreeze();
        setState = State.OPENED;

        return true;
    }
    /// <summary>
    /// Method to configure defaults Visor3D exercises
    /// </summary>
    public void requirementsExerciseManager()
    {
        //visor pose closed
        Visor3DActivity.getInstance().init();
        //visor unfreeze
        Visor3DActivity.getInstance().unfreeze();
        //visor enable all interactions
        Visor3DActivity.getInstance().enableAllInteractions();
        //visor reset camera
        Visor3DActivity.getInstance().resetCamera();
        //visor hide icons
        Visor3DActivity.getInstance().Visor_GUI.hideSystemIcon();
        Visor3DActivity.getInstance().Visor_GUI.hideArabLogo();
        Visor3DActivity.getInstance().Visor_GUI.HideReproductiveIcon();
        /// Disable any external system
        MainActivity.getInstance().managerVisor.removeAllLinkedSystem();
        //configure system selected for exercise
        this.StartCoroutine ("MBUConfiguration");
    }

    /// <summary>
    /// Started by name from requirementsExerciseManager and waits half a second after the visor
    /// reset before configuring the selected system; a StopAllCoroutines inside that window, such
    /// as the one in finish, cancels the configuration.
    /// </summary>
    private IEnumerator MBUConfiguration()
    {
        yield return new WaitForSeconds(0.5f);
        MainActivity.getInstance().managerMBUs.configureSystemForExercise(selectedSystem);
    }

    #region control methods
    //hide and delete parameters
    public override bool finish()
    {
        // Refuses when already closing or closed. Otherwise it stops every coroutine, including
        // the countdown and any pending end-of-question pause, then hides the GUI and restores the
        // visor.
        if ((_state == State.CLOSED) || (_state == State.CLOSING))
            return false;

        ExerciseGUI_Control.hide();

        StopAllCoroutines();
        StopCoroutine("CountdownTimer");

        Visor3DActivity.getInstance().enableAllInteractions();
        Visor3DActivity.getInstance().resetCamera();
        isShownResult = false;

        setState = State.CLOSED;

        return true;
    }
    #endregion

    #region Check methods
    /// <summary>
    /// Method to check actual progress on exercise
    /// </summary>
    /// <param name="result">Boolean: result of test (TestExercise)</param>
    /// <seealso cref="CoroutineEndExercise">CoroutineEndExercise Method</seealso>
    public void checkResult(bool result = false)
    {
        // Default pause before endExercise; each branch sets its own value. For example, a wrong
        // quiz answer waits 6 seconds, while a correct or timed-out one waits 2.
        float time_interaction = 2.0f;

        switch (typeExercise)
        {
            case AnatomySharedData.TYPE_EXERCISE.FIND_EXERCISE:
                time_interaction = 2.0f;
                // checkListResult compares the visor hits with the current question. The branch
                // below is chosen from question_result as it stands after this call, and on a
                // correct answer the returned object becomes the visor's selection.
                GameObject objectSelected = exercise.checkListResult(Visor3DActivity.getInstance().hits);

                // Records the seconds still left when the answer was judged; an answer given with
                // 7 of 10 seconds remaining stores 7.
                exercise.question_list[exercise.current_question].time_for_solution = seconds;
                if (exercise.question_list[exercise.current_question].question_result == Question.ResultType.CORRECT)
                {
                    SoundManagerActivity.instance.PlaySound(SoundManagerActivity.exercise_correct);
                    MainActivity.getInstance().managerMBUs.deselectMBUs();
                    Visor3DActivity.getInstance().objectSelected = objectSelected;
                    ExerciseGUI_Control.showFindResult(Question.ResultType.CORRECT);
                    ExerciseGUI_Control.enableNextQuestion(false);
                    Visor3DActivity.getInstance().setMaterial(correct_material);
                }
                else if (exercise.question_list[exercise.current_question].question_result == Question.ResultType.TIME_OUT)
                {
                    SoundManagerActivity.instance.PlaySound(SoundManagerActivity.exercise_wrong);
                    ExerciseGUI_Control.showFindResult(Question.ResultType.TIME_OUT);
                    ExerciseGUI_Control.enableNextQuestion(false);
                }
                else
                {
                    SoundManagerActivity.instance.PlaySound(SoundManagerActivity.exercise_wrong);
                    // Looks up the wrongly selected part's name with the _art suffix in the
                    // selected system's section. A result containing MISSING means there is no
                    // entry there, so the common groups section is tried instead.
                    string wrongSelected = Language.Get((Visor3DActivity.getInstance().selected_name + "_art"), (AnatomySharedData.getNameSystem(selectedSystem) + "_System"));
                    if (wrongSelected.Contains("MISSING"))
                        wrongSelected = Language.Get((Visor3DActivity.getInstance().selected_name + "_art"), "Common_Groups_System");

                    ExerciseGUI_Control.showFindResult(Question.ResultType.INCORRECT, wrongSelected);
                    ExerciseGUI_Control.enableNextQuestion(false);

                    Visor3DActivity.getInstance().setMaterial(incorrect_material);
                }
                break;
            case AnatomySharedData.TYPE_EXERCISE.TEST_EXERCISE:
                time_interaction = 2.0f;

                exercise.question_list[exercise.current_question].time_for_solution = seconds;
                // For the test type the outcome is not read from the visor. A timeout set by
                // CountdownTimer takes precedence; otherwise the result argument from the option
                // button decides and is written to the question.
                if (exercise.question_list[exercise.current_question].question_result == Question.ResultType.TIME_OUT)
                {
                    SoundManagerActivity.instance.PlaySound(SoundManagerActivity.exercise_wrong);
                    ExerciseGUI_Control.showTimeoutTest();
                    ExerciseGUI_Control.enableNextQuestion(false);
                }
                else if (result)
                {
                    SoundManagerActivity.instance.PlaySound(SoundManagerActivity.exercise_correct);

                    exercise.question_list[exercise.current_question].question_result = Question.ResultType.CORRECT;
                }
                else
                {
                    SoundManagerActivity.instance.PlaySound(SoundManagerActivity.exercise_wrong);

                    exercise.question_list[exercise.current_question].question_result = Question.ResultType.INCORRECT;
                }
                break;
            case AnatomySharedData.TYPE_EXERCISE.QUIZ_EXERCISE:
                //CheckResult when user ends with usefull time or control reach second == 0
                time_interaction = 6.0f;

                // Uses the same hit check as the find type. A wrong answer shows both the selected
                // name and the expected name.
                GameObject objectSelectedQuiz = exercise.checkListResult(Visor3DActivity.getInstance().hits);

                exercise.question_list[exercise.current_question].time_for_solution = seconds;
                if (exercise.question_list[exercise.current_question].question_result == Question.ResultType.CORRECT)
                {
                    SoundManagerActivity.instance.PlaySound(SoundManagerActivity.exercise_correct);
                    MainActivity.getInstance().managerMBUs.deselectMBUs();
                    Visor3DActivity.getInstance().objectSelected = objectSelectedQuiz;
                    time_interaction = 2.0f;
                    Visor3DActivity.getInstance().setMaterial(correct_material);
                    string nameSolution = exercise.question_list[exercise.current_question].solution;
                    string nameSolutionSelected = Language.Get((nameSolution + "_art"), (AnatomySharedData.getNameSystem(selectedSystem) + "_System"));
                    ExerciseGUI_Control.showResultQuiz(Question.ResultType.CORRECT, nameSolutionSelected, string.Empty);
                    ExerciseGUI_Control.enableNextQuestion(false);
                }
                else if (exercise.question_list[exercise.current_question].question_result == Question.ResultType.TIME_OUT)
                {
                    SoundManagerActivity.instance.PlaySound(SoundManagerActivity.exercise_wrong);
                    time_interaction = 2.0f;
                    string nameSolution = exercise.question_list[exercise.current_question].solution;

                    string nameSolutionTimeOut = Language.Get(nameSolution, (AnatomySharedData.getNameSystem(selectedSystem) + "_System"));
                    ExerciseGUI_Control.showResultQuiz(Question.ResultType.TIME_OUT, string.Empty, nameSolutionTimeOut);
                    ExerciseGUI_Control.enableNextQuestion(false);
                }
                else
                {
                    SoundManagerActivity.instance.PlaySound(SoundManagerActivity.exercise_wrong);
                    time_interaction = 6.0f;

                    string wrongSelected = Language.Get((Visor3DActivity.getInstance().selected_name + "_art"), (AnatomySharedData.getNameSystem(selectedSystem) + "_System"));
                    if (wrongSelected.Contains("MISSING"))
                        wrongSelected = Language.Get((Visor3DActivity.getInstance().selected_name + "_art"), "Common_Groups_System");

                    string nameSolution = exercise.question_list[exercise.current_question].solution;
                    string nameSolutionIncorrect = Language.Get(nameSolution, (AnatomySharedData.getNameSystem(selectedSystem) + "_System"));

                    ExerciseGUI_Control.showResultQuiz(Question.ResultType.INCORRECT, wrongSelected, nameSolutionIncorrect);
                    ExerciseGUI_Control.enableNextQuestion(false);
                    Visor3DActivity.getInstance().setMaterial(incorrect_material);
                }
                break;
        }
        // Stops the running countdown and any earlier pause, so only one CoroutineEndExercise is
        // pending. When CountdownTimer is the caller, this also ends that coroutine.
        StopAllCoroutines();
        StartCoroutine(CoroutineEndExercise(time_interaction));
        // Points are recalculated after every judgement and pushed to the GUI, so the score
        // updates before the pause ends.
        exercise.calculatePoints();
        ExerciseGUI_Control.setupPoints(exercise.points);
    }

    /// <summary>
    /// Coroutine to manage duration of result exercise progress
    /// </summary>
    /// <param name="time">A float type of value</param>
    private IEnumerator CoroutineEndExercise(float time)
    {
        // The next button is hidden and visor interaction is disabled during the pause, so no
        // second answer or skip can arrive; nextExercise turns both back on.
        ExerciseGUI_Control.nextButton.SetActive(false);
        Visor3DActivity.getInstance().disableAllInteractions();

        // All three types take the passed time; any other type value keeps the previous pause,
        // initially 2 seconds.
        switch (typeExercise)
        {
            case AnatomySharedData.TYPE_EXERCISE.FIND_EXERCISE:
                pause_time_at_end_of_exercise = time;
                break;
            case AnatomySharedData.TYPE_EXERCISE.TEST_EXERCISE:
                pause_time_at_end_of_exercise = time;
                break;
            case AnatomySharedData.TYPE_EXERCISE.QUIZ_EXERCISE:
                pause_time_at_end_of_exercise = time;
                break;
        }
        yield return new WaitForSeconds(pause_time_at_end_of_exercise);
        endExercise();
    }
    #endregion

    #region exercise methods
    /// <summary>
    /// Create coroutine until end of frame.
    /// Coroutine to wait until end of frame and call initExercise method.
    /// </summary>
    /// <seealso cref="initExercise">initExercise Method</seealso>
    private IEnumerator waitForInit()
    {
        // Waits one frame before building the exercise. manageCommon_groups runs after
        // initExercise has already started the first question's coroutine.
        yield return new WaitForEndOfFrame();
        initExercise();

        MainActivity.getInstance().managerVisor.manageCommon_groups();
    }

    /// <summary>
    /// Initialize the exercise
    /// </summary>
    /// <seealso cref="requirementsExerciseManager">requirementsExerciseManager Method</seealso>
    /// <seealso cref="isShownResult">isShownResult Variable</seealso>
    /// <seealso cref="exercise">exercise Variable</seealso>
    /// <seealso cref="showGUIExercise">showGUIExercise Method</seealso>
    public void initExercise()
    {
        // Cancels any countdown or pending end-of-question pause from a previous run, such as
        // before a retry. The coroutines started later in this method are not affected.
        StopAllCoroutines();
        requirementsExerciseManager();

        isShownResult = false;

        exercise = new Exercise(num_exercises);

        // The list is built for the selected system and type, and is given the exceptions that the
        // MBU manager reports for that system.
        exercise.createQuestionList(selectedSystem, typeExercise, MainActivity.getInstance().managerMBUs.getSystemExceptions(selectedSystem));

        showGUIExercise(typeExercise);

        ExerciseGUI_Control.enableNextQuestion(true);

        Analytics.GetInstance().SendEvent("Exercise", "Begin exercise " + typeExercise.ToString(), selectedSystem.ToString());

        // Started by name, which also allows it to be stopped by name; the first question shown is
        // index 0.
        StartCoroutine("nextExercise");
    }

    /// <summary>
    /// Method to show type exercise GUI's
    /// </summary>
    /// <param name="typeExercise">type Type of exercise</param>
    public void showGUIExercise(AnatomySharedData.TYPE_EXERCISE typeExercise)
    {
        Debug.Log(" typeexercise: " + typeExercise);
        // The displayed score is reset to 0 for every type, and only the find type shows the find
        // panel here.
        ExerciseGUI_Control.setupPoints(0);

        switch (typeExercise)
        {
            case AnatomySharedData.TYPE_EXERCISE.FIND_EXERCISE:
                ExerciseGUI_Control.show();
                ExerciseGUI_Control.showFindExercise();
                Visor3DActivity.getInstance().enableAllInteractions();
                break;
            case AnatomySharedData.TYPE_EXERCISE.TEST_EXERCISE:
                ExerciseGUI_Control.show();
                Visor3DActivity.getInstance().enableAllInteractions();
                // The test type keeps camera interactions but disables click selection, because
                // its answer comes from the option buttons.
                Visor3DActivity.getInstance().enableClick(false);
                break;
            case AnatomySharedData.TYPE_EXERCISE.QUIZ_EXERCISE:
                ExerciseGUI_Control.show();
                Visor3DActivity.getInstance().enableAllInteractions();
                break;
        }
    }

    /// <summary>
    /// Method to show type exercise GUI's options
    /// </summary>
    /// <param name="typeExercise">type Type of exercise</param>
    public void showAnswers(AnatomySharedData.TYPE_EXERCISE typeExercise)
    {
        switch (typeExercise)
        {
            case AnatomySharedData.TYPE_EXERCISE.FIND_EXERCISE:
                ExerciseGUI_Control.show();
                ExerciseGUI_Control.showFindExercise();
                break;
            case AnatomySharedData.TYPE_EXERCISE.TEST_EXERCISE:
                // The question's own incorrect_answers list is used and changed in place, with the
                // solution inserted into it.
                List<string> listOptionTitles = exercise.question_list[exercise.current_question].incorrect_answers;
                // Random.Range with integer arguments excludes the upper bound, so the solution
                // lands at index 0 to 3. With three incorrect answers, nAnswer 2 gives the order
                // wrong, wrong, solution, wrong, and 2 is passed on as the correct option index.
                int nAnswer = Random.Range(0, 4);
                listOptionTitles.Insert(nAnswer, exercise.question_list[exercise.current_question].solution);
                for (int i = 0; i < listOptionTitles.Count; i++)
                {
                    // Each option, the solution included, is replaced by its upper-cased localized
                    // name from the selected system's section.
                    listOptionTitles[i] = Language.Get(listOptionTitles[i], AnatomySharedData.getNameSystem(selectedSystem) + "_System").ToUpper();
                }

                ExerciseGUI_Control.showExerciseTest(Language.Get("title_test_exercise", "Game"), listOptionTitles, nAnswer);
                Visor3DActivity.getInstance().selectTarget(exercise.question_list[exercise.current_question].solution);

                // The solution's model is recoloured with the shared test material. Its normal map
                // is copied from the part's original material, and any failure in that copy is
                // ignored.
                if (GameObject.Find(exercise.question_list[exercise.current_question].solution))
                {
                    GameObject.Find(exercise.question_list[exercise.current_question].solution).renderer.material = test_selected_material;
                    try
                    {
                        test_selected_material.SetTexture("_BumpMap", GameObject.Find(exercise.question_list[exercise.current_question].solution).GetComponent<MBU_ident>().orig_material.GetTexture("_BumpMap"));
                    }
                    catch (System.Exception) { }
                }
                // Paired parts use _left and _right objects, and when the _left one exists both
                // halves get the material. Because one material instance is shared, the bump map
                // set last is the one that every highlighted object shows.
                if (GameObject.Find(exercise.question_list[exercise.current_question].solution + "_left"))
                {
                    GameObject.Find(exercise.question_list[exercise.current_question].solution + "_left").renderer.material = test_selected_material;
                    try
                    {
                        test_selected_material.SetTexture("_BumpMap", GameObject.Find(exercise.question_list[exercise.current_question].solution + "_left").GetComponent<MBU_ident>().orig_material.GetTexture("_BumpMap"));
                    }
                    catch (System.Exception) { }
                    GameObject.Find(exercise.question_list[exercise.current_question].solution + "_right").renderer.material = test_selected_material;
                    try
                    {
                        test_selected_material.SetTexture("_BumpMap", GameObject.Find(exercise.question_list[exercise.current_question].solution + "_right").GetComponent<MBU_ident>().orig_material.GetTexture("_BumpMap"));
                    }
                    catch (System.Exception) { }
                }

                break;
            case AnatomySharedData.TYPE_EXERCISE.QUIZ_EXERCISE:
                // Picks one of the question's statements at random, at an index from 0 to Count -
                // 1, and shows it as the quiz question.
                int nQuestionAux = Random.Range(0, exercise.question_list[exercise.current_question].question_enuntiates.Count);
                string questionUp = exercise.question_list[exercise.current_question].question_enuntiates[nQuestionAux];
                ExerciseGUI_Control.showQuizExercise(questionUp);
                break;
        }
    }

    /// <summary>
    /// Method to set duration time of every question
    /// </summary>
    /// <param name="_time">int time</param>
    public bool setDuration(int _time)
    {
        // Accepts 10 to 30 inclusive and sets both duration and the current seconds. A value such
        // as 8 or 31 logs a warning, returns false and leaves the previous value, initially 5.
        if (_time >= TIME_MIN && _time <= TIME_MAX)
        {
            duration = _time;
            seconds = _time;
            return true;
        }
        else
        {
            Debug.LogWarning("Time out of limits!");
            return false;
        }
    }

    /// <summary>
    /// Method to set number of exercises
    /// </summary>
    /// <param name="_num_exercises">int num exercises</param>
    public bool setNumExercises(int _num_exercises)
    {
        // Stores the count unchecked and always returns true; it takes effect at the next
        // initExercise.
        num_exercises = _num_exercises;
        return true;
    }

    /// <summary>
    /// Shows one question and starts its countdown. It is started by name from initExercise and
    /// from endExercise for each following question.
    /// </summary>
    private IEnumerator nextExercise()
    {
        Visor3DActivity.getInstance().resetCamera();
        string auxTitle = string.Empty;
        // Find and test questions get a title naming the part to locate. Quiz questions get an
        // empty title, because showAnswers shows their statement instead.
        if(typeExercise != AnatomySharedData.TYPE_EXERCISE.QUIZ_EXERCISE)
        {
            auxTitle = Language.Get("enunciate", "Game") + " " + Language.Get(exercise.question_list[exercise.current_question].solution+"_art", (AnatomySharedData.getNameSystem(selectedSystem) + "_System"));
        }
        ExerciseGUI_Control.setupTitle(auxTitle.ToUpper());
        // The counter is one-based; current_question 0 with 4 questions displays as question 1 of
        // 4.
        ExerciseGUI_Control.setupQuestion(exercise.current_question + 1, num_exercises);

        yield return new WaitForEndOfFrame();

        showAnswers(typeExercise);
        ExerciseGUI_Control.enableNextQuestion(true);
        // Stopping by name before starting keeps a single countdown, since the next button can
        // lead here through endExercise while an earlier countdown is still running.
        StopCoroutine("CountdownTimer");
        StartCoroutine("CountdownTimer");
        Visor3DActivity.getInstance().enableAllInteractions();

        if (typeExercise == AnatomySharedData.TYPE_EXERCISE.TEST_EXERCISE)
        {
            Visor3DActivity.getInstance().enableClick(false);
        }

        // Restores the next button that CoroutineEndExercise hid.
        ExerciseGUI_Control.nextButton.SetActive(true);
        yield break;
    }

    /// <summary>
    /// Timer for duration time of every question
    /// </summary>
    private IEnumerator CountdownTimer()
    {
        // Each question restarts from duration. With 10, the GUI shows 10 down to 0, so the
        // timeout comes after about eleven one-second waits.
        seconds = duration;
        yield return new WaitForEndOfFrame();
        //test system custom distance exercise
        if (typeExercise == AnatomySharedData.TYPE_EXERCISE.TEST_EXERCISE)
        {
            // For the test type, the camera distance is set by system: 0.6 for respiratory,
            // circulation, digestive and excretory, 1.3 for skeletal and muscular, and left
            // unchanged for any other system.
            if (selectedSystem == AnatomySharedData.TYPE_SYSTEM.RESPIRATORY_SYSTEM || selectedSystem == AnatomySharedData.TYPE_SYSTEM.CIRCULATION_SYSTEM)
            {
                Visor3DActivity.getInstance().desiredDistance = 0.6f;
            }
            else if (selectedSystem == AnatomySharedData.TYPE_SYSTEM.DIGESTIVE_SYSTEM || selectedSystem == AnatomySharedData.TYPE_SYSTEM.EXCRETORY_SYSTEM)
            {
                Visor3DActivity.getInstance().desiredDistance = 0.6f;
            }
            else if (selectedSystem == AnatomySharedData.TYPE_SYSTEM.SKELETAL_SYSTEM || selectedSystem == AnatomySharedData.TYPE_SYSTEM.MUSCULAR_SYSTEM)
            {
                Visor3DActivity.getInstance().desiredDistance = 1.3f;
            }
        }

        while (seconds >= 0)
        {
            ExerciseGUI_Control.setupTime(seconds);
            yield return new WaitForSeconds(1F);
            // Counts down only while the inherited condition equals State.OPENING; otherwise the
            // displayed time holds and the loop keeps waiting.
            if (condition == State.OPENING)
                seconds--;
        }
        // The loop leaves seconds at -1; setting it to 0 makes nextButtonMethod skip its direct
        // endExercise call.
        seconds = 0;
        // Marks the current question as timed out. An exception here, for example from an index
        // past the list, is swallowed, and checkResult is still called.
        try
        {
            exercise.question_list[exercise.current_question].question_result = Question.ResultType.TIME_OUT;

        }
        catch (System.Exception)
        {
        }
        checkResult();
    }

    /// <summary>
    /// Method to hide some GUI elements and configure next question
    /// </summary>
    /// <seealso cref="isShownResult">isShownResult Variable</seealso>
    /// <seealso cref="nextExercise">nextExercise Method</seealso>
    /// <seealso cref="CD.Visor3DActivity.resetCamera">ResetCamera Method</seealso>
    /// <seealso cref="CD.Visor3DActivity.freeze">Freeze Method</seealso>
    /// <seealso cref="Analytics.Analytics.GetInstance">GetInstance Method</seealso>
    /// <seealso cref="Analytics.Analytics.SendEvent(String, String, String)">SendEvent Method</seealso>
    private void endExercise()
    {
        // Hide question
        ExerciseGUI_Control.hideResultFindExercise();
        // Reached after the result pause or directly from the next button. It moves to the next
        // question and either starts that question or, after the last one, shows the final count.
        ExerciseGUI_Control.setupPoints(exercise.points);

        exercise.current_question++;
        if (exercise.current_question < exercise.num_questions)
        {
            StartCoroutine("nextExercise");
        }
        else
        {
            Debug.Log("ExerciseManagerActivity endExercise end number question ");
            exercise.calculatePoints();
            isShownResult = true;
            AnatomyBarActivity.instance.LoadHome(true);
            ExerciseGUI_Control.enableNextQuestion(false);
            ExerciseGUI_Control.showFinalCount(exercise.correct_answers, exercise.incorrect_answers, exercise.points, exercise.getTotalTime(duration));

            // Share of correct answers among judged ones; 3 correct and 1 incorrect give 75, which
            // is sent as a whole number with the finish event.
            float percent = ((float)(exercise.correct_answers) / (exercise.correct_answers + exercise.incorrect_answers)) * 100f;
            Analytics.GetInstance().SendEvent("Exercise", ("Finish exercise " + typeExercise.ToString()), ((int)percent).ToString());

            Visor3DActivity.getInstance().resetCamera();
            // The visor is reset and frozen behind the final count until the retry or new exercise
            // button is used.
            Visor3DActivity.getInstance().freeze();
        }
    }
    #endregion

    #region GUI methods
    /// <summary>
    /// Bound by name in Awake, like the other button handlers here, so renaming any of them breaks
    /// the GUI wiring.
    /// </summary>
    private void nextButtonMethod()
    {
        SoundManagerActivity.instance.PlaySound(SoundManagerActivity.button);

        // Advances directly only while time remains. At zero, the timeout path has already
        // scheduled endExercise through checkResult.
        if (seconds != 0)
        {
            endExercise();
        }

        ExerciseGUI_Control.enableNextQuestion(false);
    }

    private void optionTestExerciseMethod(string valueMessage)
    {
        // The GUI decides whether the chosen option is the correct one; checkResult then records
        // the outcome and starts the result pause.
        bool result = ExerciseGUI_Control.checkOptionTest(valueMessage);

        checkResult(result);
        ExerciseGUI_Control.enableNextQuestion(false);
    }

    private void retryButtonMethod()
    {
        SoundManagerActivity.instance.PlaySound(SoundManagerActivity.button);

        Debug.Log("[ExerciseManagerActivity] retryButtonMethod");

        ExerciseGUI_Control.hideFinalCount();
        ExerciseGUI_Control.showCommonElements();

        // Rebuilds the exercise with the same system, type, duration and question count.
        initExercise();

        AnatomyBarActivity.instance.LoadConfiguration(true, 0, false);
    }

    private void newExerciseButtonMethod()
    {
        SoundManagerActivity.instance.PlaySound(SoundManagerActivity.button);

        // Closes the visor, opens the exercise menu and returns the bar home before this activity
        // finishes and stops its coroutines.
        Visor3DActivity.getInstance().finish();
        AnatomyExerciseMenuActivity.getInstance().init();
        AnatomyBarActivity.instance.LoadHome(false);
        finish();
    }
    #endregion

    #region HardwareManagement methods
    #endregion

    #region Unity methods
    void Awake()
    {
        // Awake runs once, when getInstance adds the component, so an object named ExerciseFindGUI
        // must already exist in the scene at that point.
        ExerciseGUI_Control = GameObject.Find("ExerciseFindGUI").GetComponent<ExercisesGUI>();
        // The GUI buttons call back into this object by method name, which is how the private
        // handlers nextButtonMethod, retryButtonMethod, newExerciseButtonMethod and
        // optionTestExerciseMethod are reached.
        ExerciseGUI_Control.configureCommonButtons(gameObject, "nextButtonMethod", "retryButtonMethod", "newExerciseButtonMethod");
        ExerciseGUI_Control.configureTestExerciseButtons(gameObject, "optionTestExerciseMethod");

        // Each material is loaded from Resources by path; a missing asset gives null through the
        // as cast.
        correct_material = Resources.Load("Materials/correct_material") as Material;
        incorrect_material = Resources.Load("Materials/incorrect_material") as Material;
        test_selected_material = Resources.Load("Materials/exercise_test_material") as Material;
    }
    #endregion
}
