using UnityEngine;

/// <summary>Activity <c>OptionsActivity</c> of the options: the choice of the language</summary>
/// <remarks>Shows the <see cref="OptionsGUI"/> with a button for each language of the language
/// data. Choosing one keeps it in <see cref="AppPlayerPrefs.language"/> and refreshes every text.</remarks>
public class OptionsActivity : Activity
{
    #region Variables
    /// <summary>
    /// Interface of the options
    /// </summary>
    protected OptionsGUI Options_GUI;

    //colours of the options
    protected Color32 colorHeaderBar;
    protected Color32 colorLanguageBar;
    protected Color32 colorButton;
    protected Color32 colorButtonSelected;
    protected Color32 colorButtonText;
    protected Color32 colorTitleText;
    protected Color32 colorLanguageText;
    protected Color32 colorBorder;
    protected Color32 colorButtonSelectedText;
    protected Color32 colorIcon;
    protected Color32 colorBackground;
    #endregion

    #region Unity methods
    protected virtual void Awake()
    {
        Options_GUI = GameObject.Find("OptionsGUI").GetComponent<OptionsGUI>();
        AnatomySharedData.is_arabic = AppPlayerPrefs.language == "AR";
    }
    #endregion

    #region Control methods
    /// <summary>
    /// Method to initialize activity
    /// </summary>
    /// <returns>true when the options open</returns>
    public override bool init()
    {
        if (_state == State.OPENED || _state == State.OPENING)
            return false; // Do nothing

        setState = State.OPENING;
        Options_GUI.createLanguageButtons(Language.GetLanguages(), gameObject, "languageButtonMethod");
        Options_GUI.setSelectedLanguage(AppPlayerPrefs.language);
        Options_GUI.show();
        Analytics.GetInstance().SendScreen("Options");
        setState = State.OPENED;
        return true;
    }

    /// <summary>
    /// Method to finish activity
    /// </summary>
    /// <returns>true when the options close</returns>
    public override bool finish()
    {
        if (_state == State.CLOSED || _state == State.CLOSING)
            return false; // Do nothing

        Options_GUI.hide();
        setState = State.CLOSED;
        return true;
    }

    /// <summary>
    /// Sets the colours of the options
    /// </summary>
    public void FillColors(Color32 colorHeaderBar, Color32 colorLanguageBar, Color32 colorButton,
        Color32 colorButtonSelected, Color32 colorButtonText, Color32 colorTitleText,
        Color32 colorLanguageText, Color32 colorBorder, Color32 colorButtonSelectedText,
        Color32 colorIcon, Color32 colorBackground)
    {
        this.colorHeaderBar = colorHeaderBar;
        this.colorLanguageBar = colorLanguageBar;
        this.colorButton = colorButton;
        this.colorButtonSelected = colorButtonSelected;
        this.colorButtonText = colorButtonText;
        this.colorTitleText = colorTitleText;
        this.colorLanguageText = colorLanguageText;
        this.colorBorder = colorBorder;
        this.colorButtonSelectedText = colorButtonSelectedText;
        this.colorIcon = colorIcon;
        this.colorBackground = colorBackground;

        Options_GUI.SetColors(new Color32[] {
            colorHeaderBar, colorLanguageBar, colorButton, colorButtonSelected, colorButtonText,
            colorTitleText, colorLanguageText, colorBorder, colorButtonSelectedText,
            colorIcon, colorBackground });
    }

    /// <summary>
    /// Changes the language of the application and refreshes every text
    /// </summary>
    /// <param name="code">code of the language</param>
    public static void setLanguage(string code)
    {
        AppPlayerPrefs.language = code;
        AnatomySharedData.is_arabic = code == "AR";

        // texts kept by the managers
        MainActivity main = MainActivity.getInstance();
        if (main.managerMBUs != null)
            main.managerMBUs.refreshSystems();
        if (main.managerTips != null)
            main.managerTips.Refresh();
        ProcessManagerActivity process = Object.FindObjectOfType<ProcessManagerActivity>();
        if (process != null)
            process.Refresh();

        // texts shown
        Gui.refreshAll();
    }
    #endregion

    #region Button methods
    // Button of a language
    private void languageButtonMethod(string code)
    {
        SoundManagerActivity.instance.PlaySound(SoundManagerActivity.button);
        if (code == AppPlayerPrefs.language)
            return;

        setLanguage(code);
        Options_GUI.setSelectedLanguage(code);
        Analytics.GetInstance().SendEvent("Options", "Language", code);
    }
    #endregion
}
