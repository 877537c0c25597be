/*
 * Builds and colours the language options screen. Awake finds the header, the title and the grid,
 * then hides the screen. createLanguageButtons adds one button under the grid for each new
 * language code. Each button has a sprite, a collider and a ButtonSendMessage that sends the code
 * as its argument, and is stored by code. The colours, the buttons and the selected code can
 * arrive in any order, because each change runs applyColors again. applyColors does nothing until
 * SetColors has supplied the array.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>Interface <c>OptionsGUI</c> of the options: a button for each language ("LanguageGrid/Language_CODE")</summary>
public class OptionsGUI : Gui
{
    #region Variables
    private GameObject header;
    private UILabel headerLabel;
    private UILabel languageTitleLabel;
    private Transform languageGrid;

    // code of the language -> its button
    private Dictionary<string, GameObject> languageButtons = new Dictionary<string, GameObject>();
    /// <summary>
    /// Compared with the dictionary keys; a code with no button marks nothing as selected.
    /// </summary>
    private string selectedLanguage;

    // the eleven colours of OptionsActivity.FillColors
    private Color32[] colors;
    #endregion

    #region Unity methods
    protected override void Awake()
    {
        base.Awake();

        header = transform.FindChildByName("Header").gameObject;
        headerLabel = header.transform.FindChildByName("HeaderLabel").GetComponent<UILabel>();
        languageTitleLabel = transform.FindChildByName("LanguageTitleLabel").GetComponent<UILabel>();
        languageGrid = transform.FindChildByName("LanguageGrid");

        hide();
    }
    #endregion

    #region Control methods
    /// <summary>Makes the button of each language (once); a click sends method with the code to target</summary>
    public void createLanguageButtons(List<KeyValuePair<string, string>> languages, GameObject target, string method)
    {
        foreach (KeyValuePair<string, string> language in languages)
        {
            // Codes seen before are skipped, so a second call adds only new languages.
            if (languageButtons.ContainsKey(language.Key))
                continue;

            // NGUITools.AddChild parents the new object under the grid.
            GameObject button = NGUITools.AddChild(languageGrid.gameObject);
            button.name = "Language_" + language.Key;
            button.AddComponent<UISprite>();
            button.AddComponent<BoxCollider>();

            GameObject label = NGUITools.AddChild(button);
            label.name = "textLabel";
            // Shows the language's name as given by the data, not a translated text.
            label.AddComponent<UILabel>().text = language.Value;

            ButtonSendMessage sender = button.AddComponent<ButtonSendMessage>();
            sender.target = target;
            sender.message = method;
            // A non-empty valueMessage makes the click pass the code as a string argument.
            sender.valueMessage = language.Key;

            languageButtons[language.Key] = button;
        }
        // Colours the new buttons at once if colours are already known.
        applyColors();
    }

    public void setSelectedLanguage(string code)
    {
        selectedLanguage = code;
        applyColors();
    }

    public override void refresh()
    {
        headerLabel.text = Language.Get("options", "General").ToUpper();
        languageTitleLabel.text = Language.Get("language", "General");
    }

    public void SetColors(Color32[] colors)
    {
        this.colors = colors;
        applyColors();
    }
    #endregion

    #region Helper methods
    private void applyColors()
    {
        // Until SetColors runs, nothing is coloured.
        if (colors == null)
            return;

        // With FillColors' order: 0 header, 1 grid, 5 and 6 title texts, 10 background; 2 and 4
        // for other buttons, 3 and 8 for the selected one.
        header.GetComponent<UISprite>().color = colors[0];
        languageGrid.GetComponent<UISprite>().color = colors[1];
        headerLabel.color = colors[5];
        languageTitleLabel.color = colors[6];
        GetComponent<UISprite>().color = colors[10];

        foreach (KeyValuePair<string, GameObject> pair in languageButtons)
        {
            bool selected = pair.Key == selectedLanguage;
            pair.Value.GetComponent<UISprite>().color = selected ? colors[3] : colors[2];
            // Finds the direct child "textLabel" created with each button.
            pair.Value.transform.FindChild("textLabel").GetComponent<UILabel>().color = selected ? colors[8] : colors[4];
        }
    }
    #endregion
}
