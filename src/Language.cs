using System.Collections.Generic;
using UnityEngine;

/// <summary>Class <c>Language</c> that gives the texts of the application in the chosen language</summary>
/// <remarks>Resources/Languages/CODE.txt: sheet TAB key TAB text, one a line; Languages.txt: CODE TAB Name</remarks>
public class Language
{
    #region Variables
    private const string FOLDER = "Languages/";

    // texts of each language read so far: code -> (sheet + TAB + key -> text)
    private static Dictionary<string, Dictionary<string, string>> cache = new Dictionary<string, Dictionary<string, string>>();

    // texts of the current language
    private static Dictionary<string, string> current;
    private static string currentCode;
    #endregion

    #region Control methods
    /// <summary>
    /// Gets a text in the language of <see cref="AppPlayerPrefs.language"/>
    /// </summary>
    /// <param name="key">key of the text</param>
    /// <param name="sheet">sheet of the text</param>
    /// <returns>the text, or a text holding "#!#" and "MISSING" when there is none</returns>
    public static string Get(string key, string sheet)
    {
        string code = AppPlayerPrefs.language;
        if (current == null || code != currentCode)
        {
            current = load(code);
            currentCode = code;
        }

        string text;
        if (current.TryGetValue(sheet + "\t" + key, out text))
            return text;
        return "#!#MISSING " + sheet + "/" + key + "#!#";
    }

    /// <summary>
    /// Gets the languages that the data holds
    /// </summary>
    /// <returns>list of pairs: code of the language and its name in that language</returns>
    public static List<KeyValuePair<string, string>> GetLanguages()
    {
        List<KeyValuePair<string, string>> languages = new List<KeyValuePair<string, string>>();
        TextAsset asset = Resources.Load(FOLDER + "Languages") as TextAsset;
        foreach (string raw in splitLines(asset.text))
        {
            string line = raw.Trim();
            if (line.Length == 0 || line.StartsWith("#"))
                continue;
            string[] parts = line.Split('\t');
            string code = parts[0].Trim();
            string name = parts.Length > 1 ? parts[1].Trim() : code;
            languages.Add(new KeyValuePair<string, string>(code, name));
        }
        return languages;
    }
    #endregion

    #region Helper methods
    // Reads (once) the texts of a language
    private static Dictionary<string, string> load(string code)
    {
        Dictionary<string, string> texts;
        if (cache.TryGetValue(code, out texts))
            return texts;

        texts = new Dictionary<string, string>();
        TextAsset asset = Resources.Load(FOLDER + code) as TextAsset;
        foreach (string line in splitLines(asset.text))
        {
            string[] parts = line.Split(new char[] { '\t' }, 3);
            if (parts.Length < 3 || line.StartsWith("#"))
                continue;
            texts[parts[0].Trim() + "\t" + parts[1].Trim()] = parts[2].Replace("\\n", "\n");
        }
        cache[code] = texts;
        return texts;
    }

    private static string[] splitLines(string text)
    {
        if (text.Length > 0 && text[0] == '\uFEFF')
            text = text.Substring(1);
        return text.Replace("\r\n", "\n").Split('\n');
    }
    #endregion
}
