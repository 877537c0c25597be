using UnityEngine;

/// <summary>Base activity <c>BaseMainMenuActivity</c> of the main menu</summary>
/// <remarks>Joins the <see cref="MainMenuGUI"/>: colours it (<see cref="FillColors"/>) and sends its
/// Learn, Exercises and Options buttons to the button methods, which the project overrides.</remarks>
public class BaseMainMenuActivity : Activity
{
    #region Variables
    /// <summary>
    /// Interface of the main menu
    /// </summary>
    public MainMenuGUI MainMenuGUI_Control { get; protected set; }

    //colours of the menu
    protected Color32 colorHeaderBar = new Color32(251, 121, 21, 255);
    protected Color32 colorLearnBar = new Color32(246, 178, 33, 255);
    protected Color32 colorExercisesBar = new Color32(223, 137, 19, 255);
    protected Color32 colorOptionsBar = new Color32(251, 121, 21, 255);
    protected Color32 colorOptionsButton = new Color32(247, 203, 107, 255);
    protected Color32 colorText = new Color32(255, 255, 255, 255);
    #endregion

    #region Unity methods
    protected virtual void Awake()
    {
        MainMenuGUI_Control = GameObject.Find("MainMenuGUI").GetComponent<MainMenuGUI>();

        FillColors();
        MainMenuGUI_Control.SetColors(colorHeaderBar, colorLearnBar, colorExercisesBar,
            colorOptionsBar, colorOptionsButton, colorText);
        MainMenuGUI_Control.configureButtons(gameObject, "learnButtonMethod", "exercisesButtonMethod", "optionsButtonMethod");
    }
    #endregion

    #region Control methods
    /// <summary>
    /// Method to initialize activity
    /// </summary>
    /// <returns>true when the menu opens</returns>
    public override bool init()
    {
        if (_state == State.OPENED || _state == State.OPENING)
            return false; // Do nothing

        setState = State.OPENING;
        unfreeze();
        Analytics.GetInstance().SendScreen("Main Menu");
        return true;
    }

    /// <summary>
    /// Method to finish activity
    /// </summary>
    /// <returns>true when the menu closes</returns>
    public override bool finish()
    {
        if (_state == State.CLOSED || _state == State.CLOSING)
            return false; // Do nothing

        MainMenuGUI_Control.hide();
        setState = State.CLOSED;
        return true;
    }
    #endregion

    #region Colours
    /// <summary>
    /// Fills the colour variables of the menu (the project overrides it)
    /// </summary>
    protected virtual void FillColors()
    {
    }
    #endregion

    #region Button methods
    /// <summary>
    /// Learn button
    /// </summary>
    protected virtual void learnButtonMethod()
    {
        SoundManagerActivity.instance.PlaySound(SoundManagerActivity.change_menu);
        Analytics.GetInstance().SendEvent("Main Menu", "Learn", "");
    }

    /// <summary>
    /// Exercises button
    /// </summary>
    protected virtual void exercisesButtonMethod()
    {
        SoundManagerActivity.instance.PlaySound(SoundManagerActivity.change_menu);
        Analytics.GetInstance().SendEvent("Main Menu", "Exercises", "");
    }

    /// <summary>
    /// Options button
    /// </summary>
    protected virtual void optionsButtonMethod()
    {
        SoundManagerActivity.instance.PlaySound(SoundManagerActivity.change_menu);
        Analytics.GetInstance().SendEvent("Main Menu", "Options", "");
    }
    #endregion
}
