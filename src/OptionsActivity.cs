/*
 * Opens the options screen, where the user picks the language. init builds a button for each
 * language listed in the language data, marks the stored language and shows OptionsGUI. A click
 * calls languageButtonMethod with that language's code, which stores it and makes the managers and
 * every shown Gui read their texts again.
 */
using UnityEngine;

/// <summary>Activity <c>OptionsActivity</c> of the options: the choice of the language</summary>
public class OptionsActivity : Activity
{
    #region Variables
    protected OptionsGUI Options_GUI;
    #endregion

    #region Unity methods
    protected virtual void Awake()
    {
        Options_GUI = GameObject.Find("OptionsGUI").GetComponent<OptionsGUI>();
        // Code "AR" sets the shared flag at wake, so it matches the stored language before any
        // choice is made.
        AnatomySharedData.is_arabic = AppPlayerPrefs.language == "AR";
    }
    #endregion

    #region Control methods
    public override bool init()
    {
        if (_state == State.OPENED || _state == State.OPENING)
            return false; // Do nothing

        // Buttons are made only for codes that have none yet, so reopening adds no duplicates.
        Options_GUI.createLanguageButtons(Language.GetLanguages(), gameObject, "languageButtonMethod");
        Options_GUI.setSelectedLanguage(AppPlayerPrefs.language);
        Options_GUI.show();
        Analytics.GetInstance().SendScreen("Options");
        setState = State.OPENED;
        return true;
    }

    public override bool finish()
    {
        if (_state == State.CLOSED || _state == State.CLOSING)
            return false; // Do nothing

        Options_GUI.hide();
        setState = State.CLOSED;
        return true;
    }

    public void FillColors(Color32 colorHeaderBar, Color32 colorLanguageBar, Color32 colorButton,
        Color32 colorButtonSelected, Color32 colorButtonText, Color32 colorTitleText,
        Color32 colorLanguageText, Color32 colorBorder, Color32 colorButtonSelectedText,
        Color32 colorIcon, Color32 colorBackground)
    {
        // Array order matters: OptionsGUI.applyColors reads the colours by index.
        Options_GUI.SetColors(new Color32[] {
            colorHeaderBar, colorLanguageBar, colorButton, colorButtonSelected, colorButtonText,
            colorTitleText, colorLanguageText, colorBorder, colorButtonSelectedText,
            colorIcon, colorBackground });
    }
    #endregion

    #region Button methods
    // Button of a language: every text follows it, shown or kept by the managers
    private void languageButtonMethod(string code)
    {
        SoundManagerActivity.instance.PlaySound(SoundManagerActivity.button);
        // Clicking the current language only plays the sound.
        if (code == AppPlayerPrefs.language)
            return;

        // Must come before the refreshes, because Language.Get reads this code and loads its texts
        // when the code changes.
        AppPlayerPrefs.language = code;
        AnatomySharedData.is_arabic = code == "AR";

        MainActivity.getInstance().managerMBUs.refreshSystems();
        MainActivity.getInstance().managerTips.Refresh();
        ProcessManagerActivity process = Object.FindObjectOfType<ProcessManagerActivity>();
        if (process != null)
            process.Refresh();
        // Only Guis that are shown and active in the hierarchy re-read now; hidden ones read the
        // new language when show calls refresh.
        Gui.refreshAll();

        // Recolours the buttons so the new code gets the selected colours.
        Options_GUI.setSelectedLanguage(code);
        Analytics.GetInstance().SendEvent("Options", "Language", code);
    }
    #endregion
}
