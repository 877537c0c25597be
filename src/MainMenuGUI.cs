using UnityEngine;

/// <summary>Interface <c>MainMenuGUI</c> of the main menu: Learn, Exercises and Options</summary>
/// <remarks>Lives on "UI Root/Camera/MainMenuGUI". Each button is a child with a BoxCollider
/// and a "textLabel" label; a click sends its message to the main menu activity.</remarks>
public class MainMenuGUI : Gui
{
    #region Variables
    /// <summary>
    /// Sheet of the texts of the main menu
    /// </summary>
    public const string LANGUAGE_SHEET = "General";

    private GameObject header;
    private UILabel headerLabel;

    private GameObject learnButton;
    private UILabel learnLabel;

    private GameObject exercisesButton;
    private UILabel exercisesLabel;

    private GameObject optionsButton;
    private UILabel optionsLabel;
    #endregion

    #region Unity methods
    protected override void Awake()
    {
        base.Awake();

        header = transform.FindChild("Header").gameObject;
        headerLabel = header.transform.FindChild("HeaderLabel").GetComponent<UILabel>();

        learnButton = transform.FindChildByName("LearnButton").gameObject;
        learnLabel = learnButton.transform.FindChildByName("textLabel").GetComponent<UILabel>();

        exercisesButton = transform.FindChildByName("ExercisesButton").gameObject;
        exercisesLabel = exercisesButton.transform.FindChildByName("textLabel").GetComponent<UILabel>();

        optionsButton = transform.FindChildByName("OptionsButton").gameObject;
        optionsLabel = optionsButton.transform.FindChildByName("textLabel").GetComponent<UILabel>();

        hide();
    }
    #endregion

    #region Control methods
    /// <summary>
    /// Re-reads the texts of the buttons
    /// </summary>
    public override void refresh()
    {
        base.refresh();

        learnLabel.text = Language.Get("learn", LANGUAGE_SHEET).ToUpper();
        exercisesLabel.text = Language.Get("exercises", LANGUAGE_SHEET).ToUpper();
        optionsLabel.text = Language.Get("options", LANGUAGE_SHEET).ToUpper();
    }

    /// <summary>
    /// Sends the clicks of the buttons to an object
    /// </summary>
    /// <param name="target">the object that receives the messages</param>
    /// <param name="learnMethod">method of the Learn button</param>
    /// <param name="exercisesMethod">method of the Exercises button</param>
    /// <param name="optionsMethod">method of the Options button</param>
    public void configureButtons(GameObject target, string learnMethod, string exercisesMethod, string optionsMethod)
    {
        configureButton(learnButton, target, learnMethod);
        configureButton(exercisesButton, target, exercisesMethod);
        configureButton(optionsButton, target, optionsMethod);
    }

    /// <summary>
    /// Colours the menu
    /// </summary>
    /// <param name="colorHeaderBar">header bar</param>
    /// <param name="colorLearnBar">Learn button</param>
    /// <param name="colorExercisesBar">Exercises button</param>
    /// <param name="colorOptionsBar">Options button</param>
    /// <param name="colorOptionsButton">icon of the Options button</param>
    /// <param name="colorText">texts</param>
    public void SetColors(Color32 colorHeaderBar, Color32 colorLearnBar, Color32 colorExercisesBar,
        Color32 colorOptionsBar, Color32 colorOptionsButton, Color32 colorText)
    {
        header.GetComponent<UISprite>().color = colorHeaderBar;
        learnButton.GetComponent<UISprite>().color = colorLearnBar;
        exercisesButton.GetComponent<UISprite>().color = colorExercisesBar;
        optionsButton.GetComponent<UISprite>().color = colorOptionsBar;
        optionsButton.transform.FindChildByName("icon").GetComponent<UISprite>().color = colorOptionsButton;

        headerLabel.color = colorText;
        learnLabel.color = colorText;
        exercisesLabel.color = colorText;
        optionsLabel.color = colorText;
    }
    #endregion
}
