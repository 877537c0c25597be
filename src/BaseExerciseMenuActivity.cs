using UnityEngine;

/// <summary>Base activity <c>BaseExerciseMenuActivity</c> of the exercise menu</summary>
/// <remarks>Keeps the <see cref="ExerciseMenuGUI"/> (<see cref="exerciseMenuGUI"/>) and its colours.</remarks>
public class BaseExerciseMenuActivity : Activity
{
    #region Variables
    /// <summary>
    /// Interface of the exercise menu
    /// </summary>
    protected ExerciseMenuGUI exerciseMenuGUI;

    //colours of the menu
    protected Color32 colorHeaderBar;
    protected Color32 colorButton;
    protected Color32 colorButtonIcon;
    protected Color32 colorText;
    #endregion

    #region Control methods
    /// <summary>
    /// Method to initialize activity
    /// </summary>
    /// <returns>true when the menu opens</returns>
    public override bool init()
    {
        // Already open or opening: false, and no screen is sent; otherwise true without changing
        // the state.
        if (_state == State.OPENED || _state == State.OPENING)
            return false; // Do nothing

        Analytics.GetInstance().SendScreen("Exercise Menu");
        return true;
    }
    #endregion

    #region Colours
    /// <summary>
    /// Sets the colours of the menu and colours its interface
    /// </summary>
    /// <param name="colorHeaderBar">header bar</param>
    /// <param name="colorButton">background of the buttons</param>
    /// <param name="colorButtonIcon">icons of the buttons</param>
    /// <param name="colorText">texts</param>
    public void SetColors(Color32 colorHeaderBar, Color32 colorButton, Color32 colorButtonIcon, Color32 colorText)
    {
        this.colorHeaderBar = colorHeaderBar;
        this.colorButton = colorButton;
        this.colorButtonIcon = colorButtonIcon;
        this.colorText = colorText;

        // Looked up on the first call only; GameObject.Find sees only active objects, so the menu
        // GUI must be active then.
        if (exerciseMenuGUI == null)
            exerciseMenuGUI = GameObject.Find("ExerciseMenuGUI").GetComponent<ExerciseMenuGUI>();
        exerciseMenuGUI.SetColors(colorHeaderBar, colorButton, colorButtonIcon, colorText);
    }
    #endregion
}
