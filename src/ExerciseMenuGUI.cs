using UnityEngine;

/// <summary>Interface <c>ExerciseMenuGUI</c> of the exercise menu: Find, Test and Quiz</summary>
/// <remarks>Lives on "UI Root/Camera/ExerciseMenuGUI". Each button is a child with a BoxCollider;
/// its texts are set by the exercise menu activity.</remarks>
public class ExerciseMenuGUI : Gui
{
    #region Variables
    /// <summary>
    /// Names of the buttons of the menu
    /// </summary>
    public static readonly string[] BUTTONS = { "FindButton", "TestButton", "QuizButton" };

    private bool hasColors = false;
    private Color32 colorHeaderBar;
    private Color32 colorButton;
    private Color32 colorButtonIcon;
    private Color32 colorText;
    #endregion

    #region Unity methods
    protected override void Awake()
    {
        base.Awake();
        hide();
    }
    #endregion

    #region Control methods
    /// <summary>
    /// Colours the menu (now, and each time it is shown)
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
        hasColors = true;
        applyColors();
    }

    /// <summary>
    /// Re-reads the texts and colours them
    /// </summary>
    public override void refresh()
    {
        base.refresh();
        applyColors();
    }
    #endregion

    #region Helper methods
    // Colours the header, the buttons, their icons and every text of the menu
    private void applyColors()
    {
        if (!hasColors)
            return;

        transform.FindChildByName("Header").GetComponent<UISprite>().color = colorHeaderBar;
        foreach (string name in BUTTONS)
        {
            Transform button = transform.FindChildByName(name);
            button.GetComponent<UISprite>().color = colorButton;
            foreach (UISprite sprite in button.GetComponentsInChildren<UISprite>(true))
            {
                if (sprite.name == "icon")
                    sprite.color = colorButtonIcon;
            }
        }
        foreach (UILabel label in GetComponentsInChildren<UILabel>(true))
            label.color = colorText;
    }
    #endregion
}
