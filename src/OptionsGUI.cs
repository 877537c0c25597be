using System.Collections.Generic;
using UnityEngine;

/// <summary>Interface <c>OptionsGUI</c> of the options: the choice of the language</summary>
/// <remarks>Lives on "UI Root/Camera/OptionsGUI". It holds one button for each language of the
/// language data ("LanguageGrid/Language_CODE", with its name in a "textLabel" child).</remarks>
public class OptionsGUI : Gui
{
    #region Variables
    /// <summary>
    /// Sheet of the texts of the options
    /// </summary>
    public const string LANGUAGE_SHEET = "General";

    /// <summary>
    /// Start of the names of the language buttons
    /// </summary>
    public const string LANGUAGE_BUTTON = "Language_";

    private GameObject header;
    private UILabel headerLabel;
    private UILabel languageTitleLabel;
    private Transform languageGrid;

    // code of the language -> its button
    private Dictionary<string, GameObject> languageButtons = new Dictionary<string, GameObject>();
    private string selectedLanguage;

    //colours
    private bool hasColors = false;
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
    /// <summary>
    /// Makes one button for each language (only the first time)
    /// </summary>
    /// <param name="languages">pairs of code and name of each language</param>
    /// <param name="target">object that receives the clicks</param>
    /// <param name="method">method called with the code of the language chosen</param>
    public void createLanguageButtons(List<KeyValuePair<string, string>> languages, GameObject target, string method)
    {
        foreach (KeyValuePair<string, string> language in languages)
        {
            if (languageButtons.ContainsKey(language.Key))
                continue;

            GameObject button = NGUITools.AddChild(languageGrid.gameObject);
            button.name = LANGUAGE_BUTTON + language.Key;
            button.AddComponent<UISprite>();
            button.AddComponent<BoxCollider>();

            GameObject label = NGUITools.AddChild(button);
            label.name = "textLabel";
            label.AddComponent<UILabel>().text = language.Value;

            ButtonSendMessage sender = button.AddComponent<ButtonSendMessage>();
            sender.target = target;
            sender.message = method;
            sender.valueMessage = language.Key;

            languageButtons[language.Key] = button;
        }
        applyColors();
    }

    /// <summary>
    /// Marks the button of the language in use
    /// </summary>
    /// <param name="code">code of the language</param>
    public void setSelectedLanguage(string code)
    {
        selectedLanguage = code;
        applyColors();
    }

    /// <summary>
    /// Re-reads the texts of the options
    /// </summary>
    public override void refresh()
    {
        base.refresh();
        headerLabel.text = Language.Get("options", LANGUAGE_SHEET).ToUpper();
        languageTitleLabel.text = Language.Get("language", LANGUAGE_SHEET);
        applyColors();
    }

    /// <summary>
    /// Colours the options (see <see cref="OptionsActivity.FillColors"/> for the meaning of each)
    /// </summary>
    /// <param name="colors">the eleven colours</param>
    public void SetColors(Color32[] colors)
    {
        this.colors = colors;
        hasColors = colors != null && colors.Length >= 11;
        applyColors();
    }
    #endregion

    #region Helper methods
    private void applyColors()
    {
        if (!hasColors)
            return;

        header.GetComponent<UISprite>().color = colors[0];
        languageGrid.GetComponent<UISprite>().color = colors[1];
        headerLabel.color = colors[5];
        languageTitleLabel.color = colors[6];
        GetComponent<UISprite>().color = colors[10];

        foreach (KeyValuePair<string, GameObject> pair in languageButtons)
        {
            bool selected = pair.Key == selectedLanguage;
            pair.Value.GetComponent<UISprite>().color = selected ? colors[3] : colors[2];
            pair.Value.transform.FindChild("textLabel").GetComponent<UILabel>().color = selected ? colors[8] : colors[4];
        }
    }
    #endregion
}
