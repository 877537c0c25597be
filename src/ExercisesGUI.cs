/*
 * Drives the exercise screen's interface: an upper bar with question title, timer, points and
 * question counter; three exercise panels (find, multiple-choice test and quiz); and a final score
 * panel. Every upper-bar and final-score element exists twice, a normal copy and an "AR" copy, and
 * each method checks AppPlayerPrefs.language == "AR" to pick which copy to show or write. Awake
 * caches child references through setupGUI, so every other method depends on it having run first.
 * A controller wires the buttons with configureCommonButtons and configureTestExerciseButtons,
 * opens each question with a show...Exercise method, reports answers through checkOptionTest or a
 * show...Result method, and ends with showFinalCount.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ExercisesGUI : Gui
{
	#region Members
	/// <summary>
	/// Root of the final score panel. setupGUI, showFinalCount and configureCommonButtons look up
	/// its children by name.
	/// </summary>
	public GameObject finalCount;	
	public GameObject nextButton;
	/// <summary>
	/// configureCommonButtons overwrites this with the finalCount child "retryButton", replacing
	/// any value set in the inspector. newButton below is handled the same way.
	/// </summary>
	public GameObject retryButton;
	public GameObject newButton;
	/// <summary>
	/// Upper bar used when the language is not "AR". show() keeps exactly one of upperBar and
	/// upperBarAR active.
	/// </summary>
	public GameObject upperBar;
	private GameObject pointsGroup;
	private GameObject timerGroup;
    
    private UILabel lblTitle;
    private UILabel lblTitleTime;    
    private UILabel lblTime;
    private UILabel lblTitlePoints;
    private UILabel lblPoints;
    private UILabel lblNumberQuestion;

    //Labels AR
    public GameObject upperBarAR;
	private GameObject pointsGroupAR;
	private GameObject timerGroupAR;
    
    private UILabel lblTitleAR;
    private UILabel lblTitleTimeAR;    
    private UILabel lblTimeAR;
    private UILabel lblTitlePointsAR;
    private UILabel lblPointsAR;
    private UILabel lblNumberQuestionAR;


    GameObject NumberCorrect;
    GameObject NumberFail;
    GameObject NumberTime;
    GameObject NumberPoints;
    UILabel Report_correct;
    UILabel Report_incorrect;
    UILabel Report_points;
    UILabel Report_time;
    //Labels AR
    GameObject NumberCorrectAR;
    GameObject NumberFailAR;
    GameObject NumberTimeAR;
    GameObject NumberPointsAR;
    UILabel Report_correctAR;
    UILabel Report_incorrectAR;
    UILabel Report_pointsAR;
    UILabel Report_timeAR;

    /// <summary>
    /// Sheet name passed to Language.Get for most texts here. It is static, so every instance
    /// shares it, and changing it affects all of them.
    /// </summary>
    public  static string language_Exercise_sheet = "Game";
	
    /// <summary>
    /// Green used for right answers, both as text colour and as the feedback background in the test
    /// exercise.
    /// </summary>
    private UnityEngine.Color32 colorCorrect = new Color32(138, 178, 0, 255);
    private UnityEngine.Color32 colorFail = new Color32(254, 120, 20, 255);
    /// <summary>
    /// Red background that checkOptionTest puts behind a wrongly chosen test option.
    /// </summary>
    private UnityEngine.Color32 colorFailTest = new Color32(183, 13, 13, 255);
    
    //Buttons TestExercise
    private UnityEngine.Color32 colorSelected  = new Color32(251, 121, 21, 255);
    /// <summary>
    /// Title colour hideSelectedOptionsTest gives every test option before a new question or a
    /// result is shown.
    /// </summary>
    private UnityEngine.Color32 colorNoselected = new Color32(246, 202, 108, 255);
    private UnityEngine.Color32 colorWhite      = new Color32(255, 255, 255, 255);
    /// <summary>
    /// Position in lOptionsTest of the right test answer. It stays -1 until showExerciseTest sets
    /// it, and checkOptionTest and showTimeoutTest use it as a list index, so one of them called
    /// before showExerciseTest throws.
    /// </summary>
    private int indexCorrectOptionTest = -1;
    private TweenAlpha lblTitleAlpha;

    //ButtonsText
    private UILabel newButton_label;
    private UILabel nextButton_label;
    private UILabel retryButton_label;

	private string title;

    //Los gameobject para cada ejercicio
    public GameObject findExercise;
    public GameObject testExercise;
    /// <summary>
    /// Children of testExercise whose names start with "option", in the order
    /// FindChildsStartingWith returns them. An option's position in this list is its answer index
    /// for lTitles, indexCorrect and the button's valueMessage.
    /// </summary>
    private List<Transform> lOptionsTest;
    public GameObject quizExercise;
	#endregion

	#region MonoBehaviour
	/// <summary>
	/// Anchors the panel to the interface root with zero offsets, then resets only the top anchor
	/// to relative 0 and absolute 65. setupGUI has to run before hide() and before any public
	/// method, because they all use the references it caches. The panel therefore starts hidden.
	/// </summary>
	protected override void Awake()
	{				
		base.Awake();
        GameObject rootGO = NGUITools.GetRoot(this.gameObject);
        UIPanel panelRef = GetComponent<UIPanel>();
        panelRef.SetAnchor(rootGO, 0, 0, 0, 0);
        panelRef.topAnchor.Set(0f, 65);
        setupGUI();
		hide();
	}
	
    /// <summary>
    /// Shows the panel and activates only the upper bar that matches the current language, so
    /// labels of the inactive bar can be written without ever being seen.
    /// </summary>
    public override void show()
    {
        base.show();
        if (AppPlayerPrefs.language == "AR")
        {
            upperBar.SetActive(false);
            upperBarAR.SetActive(true);
        }
        else
        {
            upperBar.SetActive(true);
            upperBarAR.SetActive(false);
        }
    }
	
	public override void hide()
	{
		base.hide();
	}
    /// <summary>
    /// Relabels only the bar that matches the current language. The next button has one shared
    /// label, whose text comes from the "Anatomy_General" sheet rather than
    /// language_Exercise_sheet.
    /// </summary>
    public override void refresh()
    {
        base.refresh();
        if (AppPlayerPrefs.language == "AR")
        {

            lblTitleTimeAR.text = Language.Get("time", ExercisesGUI.language_Exercise_sheet).ToUpper();
            lblTitlePointsAR.text = Language.Get("points", ExercisesGUI.language_Exercise_sheet).ToUpper();
        }
        else
        {

            lblTitleTime.text = Language.Get("time", ExercisesGUI.language_Exercise_sheet).ToUpper();
            lblTitlePoints.text = Language.Get("points", ExercisesGUI.language_Exercise_sheet).ToUpper();
        }
        nextButton_label.text = Language.Get("next_step_trip", "Anatomy_General").ToUpper();
    }
	#endregion
	
	private void Start()
	{

	}

    void Update()
    {
    }

    #region My methods
    /// <summary>
    /// Resolves every child component by name once, so later calls do not search the hierarchy. If
    /// a named child is missing, FindChildByName returns nothing and the GetComponent or
    /// .gameObject access that follows throws. The final-score children are cached as GameObjects
    /// only; their labels are looked up in showFinalCount.
    /// </summary>
    private void setupGUI() 
    {
        nextButton_label = nextButton.transform.FindChildByName("title").GetComponent<UILabel>();

        // NORMAL
        lblTitle = upperBar.transform.FindChildByName("textQuestion").GetComponent<UILabel>();
        // The same "textQuestion" object also carries the tween that setupTitle replays to fade
        // the title in. The AR title has no such tween.
        lblTitleAlpha = upperBar.transform.FindChildByName("textQuestion").GetComponent<TweenAlpha>();
        lblTitleTime = upperBar.transform.FindChildByName("Timer").FindChildByName("title").GetComponent<UILabel>();    
        lblTime = upperBar.transform.FindChildByName("Timer").FindChildByName("value").GetComponent<UILabel>();
        lblTitlePoints = upperBar.transform.FindChildByName("Points").FindChildByName("title").GetComponent<UILabel>();
        lblPoints = upperBar.transform.FindChildByName("Points").FindChildByName("value").GetComponent<UILabel>();

        pointsGroup = upperBar.transform.FindChildByName("Points").gameObject;
        timerGroup = upperBar.transform.FindChildByName("Timer").gameObject;
        lblNumberQuestion = upperBar.transform.FindChildByName("numberQuestion").GetComponent<UILabel>();

        // AR
        lblTitleAR = upperBarAR.transform.FindChildByName("textQuestion").GetComponent<UILabel>();
        lblTitleTimeAR = upperBarAR.transform.FindChildByName("Timer").FindChildByName("title").GetComponent<UILabel>();
        lblTimeAR = upperBarAR.transform.FindChildByName("Timer").FindChildByName("value").GetComponent<UILabel>();
        lblTitlePointsAR = upperBarAR.transform.FindChildByName("Points").FindChildByName("title").GetComponent<UILabel>();
        lblPointsAR = upperBarAR.transform.FindChildByName("Points").FindChildByName("value").GetComponent<UILabel>();

        pointsGroupAR = upperBarAR.transform.FindChildByName("Points").gameObject;
        timerGroupAR = upperBarAR.transform.FindChildByName("Timer").gameObject;
        lblNumberQuestionAR = upperBarAR.transform.FindChildByName("numberQuestion").GetComponent<UILabel>();


        NumberCorrect = finalCount.transform.FindChildByName("NumberCorrect").gameObject;
        NumberFail = finalCount.transform.FindChildByName("NumberFail").gameObject;
        NumberTime = finalCount.transform.FindChildByName("NumberTime").gameObject;
        NumberPoints = finalCount.transform.FindChildByName("NumberPoints").gameObject;
        //AR
        NumberCorrectAR = finalCount.transform.FindChildByName("NumberCorrectAR").gameObject;
        NumberFailAR = finalCount.transform.FindChildByName("NumberFailAR").gameObject;
        NumberTimeAR = finalCount.transform.FindChildByName("NumberTimeAR").gameObject;
        NumberPointsAR = finalCount.transform.FindChildByName("NumberPointsAR").gameObject;
        // lOptionsTest must be filled before setCollisionOptionsTest, which loops over it.
        // Colliders start disabled, so no option can be clicked until showExerciseTest turns them
        // on.
        lOptionsTest = testExercise.transform.FindChildsStartingWith("option");
        setCollisionOptionsTest(false);



    }

    /// <summary>
    /// Shows the find panel with feedback for one answer. titleResult is hidden first and shown
    /// again only for CORRECT and INCORRECT, so a TIME_OUT shows just the time-out title, and any
    /// other result leaves only titleResult hidden. INCORRECT uses a local orange that differs
    /// slightly from colorSelected.
    /// </summary>
    public void showFindResult(Question.ResultType tResult, string organ = "")
    {
        findExercise.SetActive(true);
        GameObject correct      = findExercise.transform.FindChild("iconCorrect").gameObject;
        GameObject incorrect    = findExercise.transform.FindChild("iconIncorrect").gameObject;
        UILabel titleResult     = findExercise.transform.FindChild("titleResult").GetComponent<UILabel>();
        UILabel titleTimeOut      = findExercise.transform.FindChild("titleTimeOut").GetComponent<UILabel>();
        titleResult.gameObject.SetActive(false);
        UISprite separatorUp    = findExercise.transform.FindChild("separatorUp").GetComponent<UISprite>();
        UISprite separatorDown  = findExercise.transform.FindChild("separatorDown").GetComponent<UISprite>();
       
        if (tResult == Question.ResultType.CORRECT)
        {
            //Correcto
            correct.SetActive(true);

            incorrect.SetActive(false);
            titleResult.text = Language.Get("feedback_correct", language_Exercise_sheet).ToUpper();
            titleResult.color = colorCorrect;
            separatorUp.color = colorCorrect;
            separatorDown.color = colorCorrect;
            titleResult.gameObject.SetActive(true);
            titleTimeOut.gameObject.SetActive(false);
        }
        else if (tResult == Question.ResultType.INCORRECT)
        {
            //Mal
            correct.SetActive(false);
            incorrect.SetActive(true);
            titleResult.text = Language.Get("feedback_incorrect", language_Exercise_sheet).ToUpper();
            Color32 colorO = new Color32(249, 121, 20, 255);
            titleResult.color = colorO;
            separatorUp.color = colorO;
            separatorDown.color = colorO;
            titleResult.gameObject.SetActive(true);
            titleTimeOut.gameObject.SetActive(false);
        }
        else if (tResult == Question.ResultType.TIME_OUT)
        {
            //Timeout
            titleTimeOut.text = Language.Get("feedback_time", language_Exercise_sheet).ToUpper();
            titleTimeOut.gameObject.SetActive(true);
            titleTimeOut.color = colorSelected;
            separatorUp.color = colorSelected;
            separatorDown.color = colorSelected;
            correct.SetActive(false);
            incorrect.SetActive(false);
            correct.SetActive(false);
            incorrect.SetActive(false);
        }
    }

    /// <summary>
    /// Hides every exercise panel and the final score and shows the shared bar elements, but leaves
    /// findExercise itself inactive: the find panel only appears when showFindResult runs.
    /// </summary>
    public void showFindExercise()
    {
        hideAllExercises();
        hideFinalCount();
        hideTestExercise();
        showCommonElements();
    }

    public void hideResultFindExercise()
    {
        findExercise.SetActive(false);
    }

    /// <summary>
    /// Prepares a multiple-choice question. Option colliders are turned back on here after
    /// checkOptionTest or setupGUI turned them off. lTitles is read by the options' position, so it
    /// needs at least as many entries as lOptionsTest, or the indexer throws. testExercise is
    /// hidden while it is filled and activated only at the end.
    /// </summary>
    public void showExerciseTest(string titleExercise, List<string> lTitles, int indexCorrect)
    {
        setCollisionOptionsTest(true);

        hideAllExercises();

        indexCorrectOptionTest = indexCorrect;
        hideSelectedOptionsTest();
        testExercise.transform.FindChild("timeOut").gameObject.SetActive(false);
        showCommonElements();

        hideFinalCount();
        hideTestExercise();

        setupTitle(titleExercise);
        testExercise.transform.FindChild("timeOut").gameObject.SetActive(false);

        int i = 0;
        foreach (Transform child in lOptionsTest)
        {
            child.gameObject.SetActive(true);
            UILabel tItem = child.FindChild("title").GetComponent<UILabel>();
            tItem.text = lTitles[i];
            i++;

            // Undoes the highlight left by checkOptionTest on this option: the feedback background
            // becomes invisible again and the separator background visible.
            UISprite background_feedback = child.FindChild("background_feedback").GetComponent<UISprite>();
            background_feedback.alpha = 0;

            UISprite background_separator = child.FindChild("background_separator").GetComponent<UISprite>();
            background_separator.alpha = 1;
        }

        testExercise.SetActive(true);
    }

    public void hideTestExercise()
    {
        testExercise.SetActive(false);
    }

    private void changeTitleOptionColorTest(Transform parent, Color colorTitle)
    {
        UILabel label = parent.FindChild("title").GetComponent<UILabel>();
        
        label.color = colorTitle;
    }

    /// <summary>
    /// Resets every option title to colorNoselected. Backgrounds are left as they are;
    /// showExerciseTest resets those.
    /// </summary>
    private void hideSelectedOptionsTest()
    {
        foreach (Transform parent in lOptionsTest)
        {
            changeTitleOptionColorTest(parent, colorNoselected);
        }
    }

    /// <summary>
    /// Expects every option to carry a BoxCollider, otherwise GetComponent returns nothing and the
    /// next line throws.
    /// </summary>
    private void setCollisionOptionsTest(bool enable)
    {
        foreach(Transform parent in lOptionsTest)
        {
            BoxCollider collider = parent.GetComponent<BoxCollider>();
            collider.enabled = enable;
        }
    }

    private void setColorAllOptionsTest(Color32 colorOp)
    {
        foreach (Transform parent in lOptionsTest)
        {
            UILabel titleParent = parent.FindChild("title").GetComponent<UILabel>();
            titleParent.color = colorOp;
        }
    }

    /// <summary>
    /// Grades the option whose index arrives as the string valueMessage set by
    /// configureTestExerciseButtons. It turns off all option colliders first, so only one answer
    /// per question is accepted until showExerciseTest runs again. The call throws if index does
    /// not parse as an int or lies outside lOptionsTest. It returns true only when the index equals
    /// indexCorrectOptionTest.
    /// </summary>
    public bool checkOptionTest(string index)
    {
        bool val = false;

        setCollisionOptionsTest(false);

        hideSelectedOptionsTest();

        int i = int.Parse(index);
        UISprite background_Original = lOptionsTest[i].FindChild("background_separator").GetComponent<UISprite>();
        UISprite background_NewSprite = lOptionsTest[i].FindChild("background_feedback").GetComponent<UISprite>();

        // Dims every title with a pale colour of alpha 102 out of 255, so the chosen option
        // (white) and, on a miss, the right one (green) stand out.
        setColorAllOptionsTest(new Color32(247, 203, 107, 102));

        // Example: indexCorrectOptionTest is 2 and index is "0". The first option's feedback
        // background turns red and its title white, the third option's title turns green, and the
        // method returns false. With index "2", only the third option changes, with a green
        // background and a white title.
        if (i == indexCorrectOptionTest)
        {
            val = true;
            background_Original.alpha = 0;
            background_NewSprite.alpha = 1;
            background_NewSprite.color = colorCorrect;

            changeTitleOptionColorTest(lOptionsTest[i], colorWhite);
        }
        else
        {
            val = false;
            background_Original.alpha = 0;
            background_NewSprite.alpha = 1;
            background_NewSprite.color = colorFailTest;

            changeTitleOptionColorTest(lOptionsTest[i], colorWhite);

            changeTitleOptionColorTest(lOptionsTest[indexCorrectOptionTest], colorCorrect);
        }

        return val;
    }

    /// <summary>
    /// Time-out version of the test feedback. It dims all titles and marks the right one green
    /// without touching any collider. It relies on indexCorrectOptionTest having been set by
    /// showExerciseTest.
    /// </summary>
    public void showTimeoutTest()
    {
        hideSelectedOptionsTest();
        setColorAllOptionsTest(new Color32(247, 203, 107, 102));
        changeTitleOptionColorTest(lOptionsTest[indexCorrectOptionTest], colorCorrect);
        GameObject goTimeout = testExercise.transform.FindChild("timeOut").gameObject;
	    goTimeout.SetActive(true);
        UILabel titleTimeOut = goTimeout.transform.FindChildByName("titleTimeOut").GetComponent<UILabel>();
        titleTimeOut.text = Language.Get("feedback_time", language_Exercise_sheet).ToUpper();
        titleTimeOut.color = colorSelected;
    }

    /// <summary>
    /// Shows the quiz panel with its result and time-out parts hidden. The title always comes from
    /// the "title_quiz_exercise" key, not from the caller.
    /// </summary>
    public void showQuizExercise(string question)
    {
        hideAllExercises();
        quizExercise.SetActive(true);
        showCommonElements();
        hideFinalCount();
        hideResultQuiz();
        hideTimeoutQuiz();

        UILabel tQuestion = quizExercise.transform.FindChildByName("question").GetComponent<UILabel>();
        tQuestion.text = question;
        setupTitle(Language.Get("title_quiz_exercise", language_Exercise_sheet).ToUpper());
        
    }
    private void hideQuizExercise()
    {
        quizExercise.SetActive(false);
    }

    private void hideTimeoutQuiz()
    {
        quizExercise.transform.FindChild("timeOut").gameObject.SetActive(false);
    }
    private void showTimeoutQuiz()
    {
        quizExercise.transform.FindChild("timeOut").gameObject.SetActive(true);
    }

    private void hideResultQuiz()
    {
        quizExercise.transform.FindChild("resultQuestion").gameObject.SetActive(false);
    }
    /// <summary>
    /// Fills the quiz result block. For CORRECT and INCORRECT, organ is appended to the description
    /// text. For TIME_OUT, correctOrgan is shown right away under the same key the delayed change
    /// uses. The time-out branch does not set titleResult's text.
    /// </summary>
    public void showResultQuiz(Question.ResultType tResult, string organ = "", string correctOrgan = "")
    {
        StopAllCoroutines(); // the last result's change to its right answer
        GameObject result   = quizExercise.transform.FindChild("resultQuestion").gameObject;
        result.SetActive(true);
        GameObject correct      = result.transform.FindChildByName("iconCorrect").gameObject;
        GameObject incorrect    = result.transform.FindChildByName("iconIncorrect").gameObject;
        UILabel titleResult     = result.transform.FindChildByName("titleResult").GetComponent<UILabel>();
        UILabel descResult      = result.transform.FindChildByName("descResult").GetComponent<UILabel>();
        UILabel titleTimeOut    = result.transform.FindChildByName("titleTimeOut").GetComponent<UILabel>();

        if (tResult == Question.ResultType.CORRECT)
        {
            //Correcto
            titleTimeOut.gameObject.SetActive(false);
            correct.SetActive(true);
            incorrect.SetActive(false);
            titleResult.gameObject.SetActive(true);
            titleResult.text = Language.Get("feedback_correct", language_Exercise_sheet).ToUpper();
            titleResult.color = colorCorrect;

            descResult.text = Language.Get("feedback_quiz_answer_title_1", language_Exercise_sheet)+" "+organ;
            descResult.color = colorCorrect;
        }
        else if (tResult == Question.ResultType.INCORRECT)
        {
            //Mal
            titleTimeOut.gameObject.SetActive(false);
            correct.SetActive(false);
            incorrect.SetActive(true);
            titleResult.gameObject.SetActive(true);
            titleResult.text = Language.Get("feedback_incorrect", language_Exercise_sheet).ToUpper();
            Color32 colorO = new Color32(251, 224, 21, 255);
            titleResult.color = colorO;

            descResult.text = Language.Get("feedback_incorrect_desc", language_Exercise_sheet)+" "+organ;
            descResult.color = colorO;

            // After 2.5 seconds, the "incorrect" description is replaced by the right organ in the
            // same yellow colour.
            StartCoroutine(changeToCorrectQuiz(correctOrgan, descResult));
        }
        else if (tResult == Question.ResultType.TIME_OUT)
        {
            //Timeout
            titleTimeOut.gameObject.SetActive(true);
            titleTimeOut.text = Language.Get("feedback_time", language_Exercise_sheet).ToUpper();
            titleTimeOut.color = colorSelected;

            correct.SetActive(false);
            incorrect.SetActive(false);
            titleResult.gameObject.SetActive(false);
            descResult.text = Language.Get("feedback_quiz_answer_title_0", language_Exercise_sheet)+" "+correctOrgan;
            descResult.color = colorSelected;
        }
    }

    /// <summary>
    /// Writes into the label it was given, so it needs the quiz result label to still exist when
    /// the wait ends.
    /// </summary>
    private IEnumerator changeToCorrectQuiz(string organ, UILabel label)
    {
        yield return new WaitForSeconds(2.5f);
        label.text = Language.Get("feedback_quiz_answer_title_0", language_Exercise_sheet)+" "+organ;
        label.color = new Color32(251, 224, 21, 255);
    }

    /// <summary>
    /// Does not hide finalCount; callers that need that also call hideFinalCount.
    /// </summary>
    private void hideAllExercises()
    {
        hideTestExercise();
        hideResultFindExercise();
        hideQuizExercise();
    }

    /// <summary>
    /// Toggles both the normal and the AR copies regardless of language. Which copy is visible
    /// depends only on which upper bar show() activated.
    /// </summary>
    public void showCommonElements()
    {
        nextButton.SetActive(true);
        pointsGroup.SetActive(true);
        timerGroup.SetActive(true);
        lblNumberQuestion.gameObject.SetActive(true);
        pointsGroupAR.SetActive(true);
        timerGroupAR.SetActive(true);
        lblNumberQuestionAR.gameObject.SetActive(true);
    }

    public void hideCommonElements()
    {
        nextButton.SetActive(false);
        pointsGroup.SetActive(false);
        timerGroup.SetActive(false);
        lblNumberQuestion.gameObject.SetActive(false);
        pointsGroupAR.SetActive(false);
        timerGroupAR.SetActive(false);
        lblNumberQuestionAR.gameObject.SetActive(false);
    }

    public void hideFinalCount()
    {
        finalCount.SetActive(false);
    }

    /// <summary>
    /// Replaces the exercise view with the score summary. For each figure (correct, incorrect,
    /// points, time), both the normal and the AR copies are hidden first and only the one matching
    /// the language is activated and filled. The Report_ fields are re-pointed on each call to the
    /// labels of whichever copy was chosen.
    /// </summary>
    public void showFinalCount(int nCorrect, int nFail, int points, float seconds)
    {
        hideCommonElements();
        hideAllExercises();
        finalCount.SetActive(true);
        bool arstate = false;
        if (AppPlayerPrefs.language == "AR")
        {
            arstate = true;
        }
        UILabel title = finalCount.transform.FindChild("barTitle").transform.FindChild("title").GetComponent<UILabel>();
		title.text = Language.Get("title_final_count", language_Exercise_sheet).ToUpper();
        UILabel subtitle = finalCount.transform.FindChild("subtitle").GetComponent<UILabel>();
		subtitle.text = Language.Get("subtitle_final_count", language_Exercise_sheet).ToUpper();
		
        NumberCorrect.SetActive(false);
        NumberCorrectAR.SetActive(false);
        if (arstate == true)
        {
            NumberCorrectAR.SetActive(true);
            UILabel numberCorrect = NumberCorrectAR.transform.FindChildByName("lblnumberCorrect").GetComponent<UILabel>();
            numberCorrect.text = nCorrect.ToString();

            Report_correct = NumberCorrectAR.transform.FindChildByName("titleNumberCorrect").GetComponent<UILabel>();
        }
        else {
        NumberCorrect.SetActive(true);
        UILabel numberCorrect = NumberCorrect.transform.FindChildByName("lblnumberCorrect").GetComponent<UILabel>();
        numberCorrect.text = nCorrect.ToString();

        Report_correct = NumberCorrect.transform.FindChildByName("titleNumberCorrect").GetComponent<UILabel>();
        }
        Report_correct.text = Language.Get("number_correct", ExercisesGUI.language_Exercise_sheet);


        NumberFail.SetActive(false);
        NumberFailAR.SetActive(false);
        if (arstate == true)
        {

            NumberFailAR.SetActive(true);
            UILabel numberFail = NumberFailAR.transform.FindChildByName("lblnumberIcorrect").GetComponent<UILabel>();
            numberFail.text = nFail.ToString();

            Report_incorrect = NumberFailAR.transform.FindChildByName("titleNumberIncorrect").GetComponent<UILabel>();
            Report_incorrect.text = Language.Get("number_incorrect", ExercisesGUI.language_Exercise_sheet);
        }
        else
        {
            NumberFail.SetActive(true);
            UILabel numberFail = NumberFail.transform.FindChildByName("lblnumberIcorrect").GetComponent<UILabel>();
            numberFail.text = nFail.ToString();

            Report_incorrect = NumberFail.transform.FindChildByName("titleNumberIncorrect").GetComponent<UILabel>();
            Report_incorrect.text = Language.Get("number_incorrect", ExercisesGUI.language_Exercise_sheet);

        }



        NumberPoints.SetActive(false);
        NumberPointsAR.SetActive(false);
        if (arstate == true)
        {
            NumberPointsAR.SetActive(true);
            UILabel numberPoints = NumberPointsAR.transform.FindChildByName("lblnumberPoints").GetComponent<UILabel>();
            numberPoints.text = points.ToString();

            Report_points = NumberPointsAR.transform.FindChildByName("titlePoints").GetComponent<UILabel>();
            Report_points.text = Language.Get("points", ExercisesGUI.language_Exercise_sheet);

        }
        else
        {
            NumberPoints.SetActive(true);
            UILabel numberPoints = NumberPoints.transform.FindChildByName("lblnumberPoints").GetComponent<UILabel>();
            numberPoints.text = points.ToString();

            Report_points = NumberPoints.transform.FindChildByName("titlePoints").GetComponent<UILabel>();
            Report_points.text = Language.Get("points", ExercisesGUI.language_Exercise_sheet);
        }

        NumberTime.SetActive(false);
        NumberTimeAR.SetActive(false);
        UILabel numberTime = null;
        if (arstate == true)
        {
            NumberTimeAR.SetActive(true);
            numberTime = NumberTimeAR.transform.FindChildByName("lblnumberTime").GetComponent<UILabel>();

            Report_time = NumberTimeAR.transform.FindChildByName("titleTime").GetComponent<UILabel>();
            Report_time.text = Language.Get("time_title", ExercisesGUI.language_Exercise_sheet);
        }
        else
        {
                   NumberTime.SetActive(true);
         numberTime = NumberTime.transform.FindChildByName("lblnumberTime").GetComponent<UILabel>();

        Report_time = NumberTime.transform.FindChildByName("titleTime").GetComponent<UILabel>();
            Report_time.text = Language.Get("time_title", ExercisesGUI.language_Exercise_sheet);
        }
        // Example: seconds = 125.7 gives 2 minutes and (int)5.7 = 5 seconds, shown as "02:05".
        // Minutes of 100 or more print with all their digits.
        int iMinutes = (int)(seconds / 60.0f);
        int iRemainingSeconds = (int)(seconds % 60.0f);
        string strTime = iMinutes.ToString();
        if (iMinutes < 10) 
        {
            strTime = "0" + iMinutes.ToString();
        }
        string strSeconds = iRemainingSeconds.ToString();
        if (iRemainingSeconds < 10)
        {
            strSeconds = "0" + iRemainingSeconds.ToString();
        }
        numberTime.text = strTime + ":" + strSeconds;

//final botones
        retryButton_label = finalCount.transform.FindChild("retryButton").FindChildByName("title").GetComponent<UILabel>();
        newButton_label = finalCount.transform.FindChild("newExerciseButton").FindChildByName("title").GetComponent<UILabel>();
        


        retryButton_label.text = Language.Get("retry_btn", language_Exercise_sheet).ToUpper();
        newButton_label.text = Language.Get("new_exercise_btn", language_Exercise_sheet).ToUpper();
    }

	/// <summary>
	/// Writes only the label of the bar for the current language; the other copy keeps its old
	/// value until that language is active again.
	/// </summary>
	public void setupPoints(int points)
	{
        if (AppPlayerPrefs.language == "AR")
        {
            lblPointsAR.text = points.ToString();
        }
        else
        {
		    lblPoints.text = points.ToString();
        }
	}
	
	/// <summary>
	/// Prefixes the seconds with "0:" and pads them to two digits. For example, 7 gives "0:07" and
	/// 42 gives "0:42".
	/// </summary>
	public void setupTime(int seconds)
	{
		string strSeconds = "0:";
		string sseconds = string.Empty;
		if (seconds < 10)
		{
			sseconds = "0";
			sseconds += seconds;
		}
		else
		{
			sseconds = seconds.ToString();
		}
		strSeconds += sseconds;
        if (AppPlayerPrefs.language == "AR")
        {
            lblTimeAR.text = strSeconds;
        }
        else
        {
            lblTime.text = strSeconds;
        }
    }
	
	/// <summary>
	/// Example: current 3, max 10 gives "3/10".
	/// </summary>
	public void setupQuestion(int current, int max)
	{
        if (AppPlayerPrefs.language == "AR")
        {
            lblNumberQuestionAR.text = current.ToString() + "/" + max.ToString();
        }
        else
        {
            lblNumberQuestion.text = current.ToString() + "/" + max.ToString();
        }
    }
	
	/// <summary>
	/// In the normal bar, the fade tween is rewound and enabled, so each new title fades in again.
	/// The AR title changes at once.
	/// </summary>
	public void setupTitle(string text)
	{
        if (AppPlayerPrefs.language == "AR")
        {
            lblTitleAR.text = text;
        }
        else
        {
            lblTitle.text = text;
            lblTitleAlpha.ResetToBeginning();
            lblTitleAlpha.enabled = true;
        }
    }

    /// <summary>
    /// Each button forwards its click to parent through ButtonSendMessage, using the given method
    /// name. All three buttons share the one target.
    /// </summary>
    public void configureCommonButtons(GameObject parent, string nextButtonMethod, string retryButtonMethod, string newExerciseMethod)
    {
        nextButton.GetComponent<ButtonSendMessage>().target = parent;
        nextButton.GetComponent<ButtonSendMessage>().message = nextButtonMethod;

        retryButton = finalCount.transform.FindChildByName("retryButton").gameObject;
        retryButton.GetComponent<ButtonSendMessage>().target = parent;
        retryButton.GetComponent<ButtonSendMessage>().message = retryButtonMethod;

        newButton = finalCount.transform.FindChildByName("newExerciseButton").gameObject;
        newButton.GetComponent<ButtonSendMessage>().target = parent;
        newButton.GetComponent<ButtonSendMessage>().message = newExerciseMethod;
    }

    /// <summary>
    /// Each option sends its position as valueMessage. That string is what checkOptionTest parses,
    /// so the order here must match the order showExerciseTest used for the titles, and both come
    /// from lOptionsTest.
    /// </summary>
    public void configureTestExerciseButtons(GameObject parent, string nameMethod)
    {
        int i = 0;
        foreach(Transform child in lOptionsTest)
        {
            child.GetComponent<ButtonSendMessage>().target = parent;
            child.GetComponent<ButtonSendMessage>().message = nameMethod;
            child.GetComponent<ButtonSendMessage>().valueMessage = i.ToString();
            i++;
        }
    }
    /// <summary>
    /// Toggles only the collider, so the next button stays visible but ignores clicks while
    /// disabled.
    /// </summary>
    public void enableNextQuestion(bool enableN)
    {
        BoxCollider collider = nextButton.GetComponent<BoxCollider>();
        collider.enabled = enableN;

    }
	#endregion
}
