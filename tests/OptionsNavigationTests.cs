/*
 * Checks language switching and screen navigation. This covers Arabic texts across menus, the
 * visor, tours and exercises; the language surviving restarts; back, escape and home moves; parity
 * of the English and Arabic data files; refreshed texts and button colours on a switch; and the
 * bar's configurations. Most steps go through Session command strings, while some read singletons
 * such as MainActivity, Visor3DActivity, AnatomyBarActivity and PopupActivity directly. Arabic
 * filters a screen dump to the given GUI paths, and Exercise opens an exercise of a given type
 * from the main menu and accepts its settings.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

public class OptionsNavigationTests
{
    /// <summary>
    /// Screen-dump paths whose presence marks which screen is showing. SETTINGS is the accept
    /// button of the test settings panel.
    /// </summary>
    const string MENU = "MainMenuGUI/Header/HeaderLabel";
    const string SELECTOR = "SystemSelectorGUI/BarTitle";
    const string SETTINGS = "[SettingsExercisesGUI/PanelFindTestExercise/aceptButton]";

    // Every label of those GUIs is Arabic: no Latin letter once the colour mark-up is gone
    static void Arabic(string screen, params string[] guis)
    {
        // #!# and MISSING are the markers Language.Get puts in its result for an unknown key or
        // sheet, so any missing translation fails here.
        Assert.DoesNotContain("#!#", screen);
        Assert.DoesNotContain("MISSING", screen);
        // A line counts when it begins with one of the GUI paths followed by / and carries text
        // after ': '. NotEmpty keeps a filter that matches nothing from passing without checking
        // any text.
        string[] labels = screen.Split('\n').Where(l => guis.Any(g => l.StartsWith(g + "/")) && l.Contains(": ")).ToArray();
        Assert.NotEmpty(labels);
        // Before the Latin check, the text after ': ' loses six-hex-digit colour tags, the [-]
        // closer and a trailing ' (colour name)'. So 'The [ffffff]stomach[-]' becomes 'The
        // stomach'.
        foreach (string l in labels)
            Assert.DoesNotMatch("[A-Za-z]", Regex.Replace(l.Substring(l.IndexOf(": ") + 2), @"\[[0-9a-f]{6}\]|\[-\]| \(colour \w+\)$", ""));
    }

    static string Exercise(Session s, string type)
    {
        // The final wait is returned on its own, so the caller receives the running exercise's
        // screen.
        s.Do("click ExercisesButton", "click " + type + "Button", "wait 1", "click aceptButton");
        return s.Do("wait 3");
    }

    [Fact]
    public void ArabicReachesEveryScreenIsKeptAndEnglishComesBack()
    {
        using (Session s = new Session())
        {
            s.Do("wait 5", "click OptionsButton");
            Assert.Contains("[OptionsGUI/LanguageGrid/Language_EN]", s.Screen);
            // Choosing Arabic redraws the options screen at once, before any navigation.
            Arabic(s.Do("click Language_AR"), "OptionsGUI/Header", "OptionsGUI/LanguageTitleLabel");
            Arabic(s.Do("click btnBack"), "MainMenuGUI/LearnButton", "MainMenuGUI/OptionsButton");
            Arabic(s.Do("click LearnButton"), "SystemSelectorGUI");
            s.Do("click DigestiveButton", "wait 3");
            Arabic(s.Screen, "InfoGUI");
            // Two clicks dismiss the feedback bar, leaving the visor free for a tap.
            s.Do("click feedback_bar", "click feedback_bar");
            Assert.Contains("selected stomach", s.Do("tap stomach"));
            Assert.Contains("skin_girl_neutral", s.Screen);
            Arabic(s.Do("click descrip_btn"), "SelectedLabelGUI", "InfoGUI");
            Arabic(s.Do("click btnProcess", "wait 2", "click step_button"), "ProcessManagerGUI");

            // Restarting on the same prefs file shows that Arabic is kept.
            s.Start();
            Arabic(s.Do("wait 5"), "MainMenuGUI/LearnButton");
            string exercise = Exercise(s, "Test");
            // In Arabic the exercise uses the upperBarAR bar, and the plain upperBar must not
            // appear.
            Assert.Contains("ExerciseFindGUI/upperBarAR/numberQuestion: 1/5", exercise);
            Assert.DoesNotContain("upperBar/", exercise);
            Arabic(exercise, "ExerciseFindGUI/upperBarAR", "ExerciseFindGUI/testExercise");
            // Waiting lets the test run out with no answer clicked. The incorrect count then
            // equals the five questions shown in 1/5.
            string count = s.Do("wait 70");
            Assert.Contains("finalCount/NumberFailAR/lblnumberIcorrect: 5", count);
            Arabic(count, "ExerciseFindGUI/finalCount");

            // English must show at once after the switch and survive the restart below.
            s.Do("click btnHome", "click OptionsButton", "click Language_EN", "click btnHome");
            Assert.Contains("MainMenuGUI/LearnButton/textLabel: LEARN", s.Screen);
            s.Start();
            Assert.Contains("MainMenuGUI/LearnButton/textLabel: LEARN", s.Do("wait 5"));
            // The trailing newline pins skin_girl as the last entry of the shown list.
            Assert.Contains("showing digestive, teeth, mouth, skin_girl\n", s.Do("click LearnButton", "click DigestiveButton", "wait 3"));
            s.Do("click btnHome");
            Assert.Contains("ExerciseFindGUI/upperBar/Points/title: POINTS", Exercise(s, "Test"));
        }
    }

    [Fact]
    public void BackAndTheBackKeyGoOneScreenUpAndHomeGoesToTheMainMenu()
    {
        using (Session s = new Session())
        {
            s.Do("wait 5");
            Assert.Contains(MENU, s.Do("key escape"));
            Assert.Contains(MENU, s.Do("click OptionsButton", "click btnBack"));
            Assert.Contains(MENU, s.Do("click OptionsButton", "key escape"));
            // The exercise menu has no back button, though escape still leaves it.
            Assert.DoesNotContain("btnBack", s.Do("click ExercisesButton"));
            Assert.Contains(MENU, s.Do("key escape"));
            Assert.Contains("ExerciseMenuGUI/FindButton", s.Do("click ExercisesButton", "click FindButton", "wait 1", "click btnBack"));
            Assert.Contains("ExerciseMenuGUI/FindButton", s.Do("click QuizButton", "wait 1", "key escape"));
            // From a running test, back and escape both return to its settings panel. After the
            // long wait the final count with its retry button shows, and back from there also
            // reaches the settings panel.
            Assert.Contains(SETTINGS, s.Do("click TestButton", "wait 1", "click aceptButton", "wait 3", "click btnBack"));
            Assert.Contains(SETTINGS, s.Do("click aceptButton", "wait 3", "key escape"));
            Assert.Contains("finalCount/retryButton", s.Do("click aceptButton", "wait 70"));
            Assert.Contains(SETTINGS, s.Do("click btnBack"));
            Assert.Contains(MENU, s.Do("click btnHome"));

            Assert.Contains(MENU, s.Do("click LearnButton", "click btnBack"));
            Assert.Contains(MENU, s.Do("click LearnButton", "key escape"));
            // home and back wait while the selector loads the system
            s.Do("click LearnButton", "click DigestiveButton", "key escape", "click btnHome", "wait 3");
            Assert.Contains("InfoGUI/feedback_bar/", s.Screen);
            // Escape leaves the feedback bar open, while back closes InfoGUI.
            Assert.Contains("InfoGUI/feedback_bar/", s.Do("key escape"));
            Assert.DoesNotContain("InfoGUI", s.Do("click btnBack"));
            // Escape closes the description panel first and keeps the selected part's label.
            Assert.DoesNotContain("InfoGUI/descrip", s.Do("tap stomach", "click descrip_btn", "key escape"));
            Assert.Contains("Label: STOMACH", s.Screen);
            Assert.DoesNotContain("LabelsInfoGUI", s.Do("click labels_btn", "wait 1", "click btnBack"));
            s.Do("click btnAddSystems");
            // IsAddShown is true while the add-systems panel is open, and escape closes it.
            Assert.True(Visor3DActivity.getInstance().IsAddShown);
            s.Do("key escape");
            Assert.False(Visor3DActivity.getInstance().IsAddShown);
            // Back and escape from a tour both return to the visor, marked by its labels button.
            // One more back reaches the system selector.
            Assert.Contains("[Visor3DGUI/labels_btn]", s.Do("click btnProcess", "wait 2", "click btnBack"));
            Assert.Contains("[Visor3DGUI/labels_btn]", s.Do("click btnProcess", "wait 2", "key escape"));
            Assert.Contains(SELECTOR, s.Do("click btnBack"));
            Assert.Contains(MENU, s.Do("click RespiratoryButton", "wait 3", "click btnProcess", "wait 2", "click btnHome"));
            Assert.DoesNotContain("showing digestive", s.Do("click LearnButton", "click DigestiveButton", "wait 3", "click btnHome"));
        }
    }

    [Fact]
    public void LanguageDataHoldsTheSameKeysInEnglishAndArabic()
    {
        using (Session s = new Session())
        {
            // Requiring over a hundred keys guards against an empty or unread file. Except in both
            // directions demands the same key set, and GetLanguages must list EN then AR in that
            // order.
            HashSet<string> en = Keys("EN"), ar = Keys("AR");
            Assert.True(en.Count > 100);
            Assert.Empty(en.Except(ar));
            Assert.Empty(ar.Except(en));
            Assert.Equal(new[] { "EN", "AR" }, Language.GetLanguages().Select(l => l.Key));
        }
    }

    /// <summary>
    /// Each line that does not start with # and has at least three tab-separated fields gives a key
    /// made of its first two fields joined by a tab. A failed Add means the key appears twice, and
    /// the assertion reports that line.
    /// </summary>
    static HashSet<string> Keys(string code)
    {
        HashSet<string> keys = new HashSet<string>();
        foreach (string line in ((TextAsset)Resources.Load("Languages/" + code)).text.Split('\n'))
        {
            string[] p = line.Split('\t');
            if (!line.StartsWith("#") && p.Length >= 3) Assert.True(keys.Add(p[0] + "\t" + p[1]), code + " twice: " + line);
        }
        return keys;
    }

    [Fact]
    public void ChoosingALanguageRefreshesTheKeptTextsAndColoursTheChoice()
    {
        using (Session s = new Session())
        {
            s.Do("wait 5", "click OptionsButton");
            // The stomach MBU is fetched again after each switch rather than reused. Its
            // description must then equal the Arabic entry of the Digestive_System sheet.
            MBU stomach = MainActivity.getInstance().managerMBUs.getSystemMBU(AnatomySharedData.TYPE_SYSTEM.DIGESTIVE_SYSTEM).First(m => m.name == "stomach");
            string english = stomach.description;
            s.Do("click Language_AR");
            stomach = MainActivity.getInstance().managerMBUs.getSystemMBU(AnatomySharedData.TYPE_SYSTEM.DIGESTIVE_SYSTEM).First(m => m.name == "stomach");
            Assert.Equal(Language.Get("stomach_descrip", "Digestive_System"), stomach.description);
            Assert.NotEqual(english, stomach.description);
            Assert.True(AnatomySharedData.is_arabic);
            Assert.Equal("AR", AppPlayerPrefs.language);

            // the chosen language has the selected colours (MainActivity's FillColors)
            UISprite ar = GameObject.Find("Language_AR").GetComponent<UISprite>(), en = GameObject.Find("Language_EN").GetComponent<UISprite>();
            // The chosen button holds the first colour and the other button holds the second.
            // Clicking Arabic again only plays the button sound and keeps AR, and choosing English
            // moves the first colour to it.
            Assert.Equal(new Color32(153, 53, 43, 255), (Color32)ar.color);
            Assert.Equal(new Color32(247, 203, 107, 255), (Color32)en.color);
            Assert.Contains("sound: button", s.Do("click Language_AR"));
            Assert.Equal("AR", AppPlayerPrefs.language);
            s.Do("click Language_EN");
            Assert.Equal(new Color32(153, 53, 43, 255), (Color32)en.color);
            Assert.False(AnatomySharedData.is_arabic);
            Assert.Equal(english, MainActivity.getInstance().managerMBUs.getSystemMBU(AnatomySharedData.TYPE_SYSTEM.DIGESTIVE_SYSTEM).First(m => m.name == "stomach").description);
        }
    }

    [Fact]
    public void TheBarShowsTheButtonsThatEachScreenAsksAndAPopupClosesFirst()
    {
        using (Session s = new Session())
        {
            s.Do("wait 5");
            AnatomyBarActivity bar = AnatomyBarActivity.instance;
            Transform barGUI = GameObject.Find("BarGUI").transform;
            GameObject home = barGUI.FindChildByName("btnHome").gameObject, back = barGUI.FindChildByName("btnBack").gameObject;
            LearnBarConfiguration learn = barGUI.FindChildByName("LearnBarConfiguration").GetComponent<LearnBarConfiguration>();
            Assert.False(home.activeSelf || back.activeSelf);
            // LEARN shows home, back and the learn bar, and LoadHome keeps only home. A third
            // argument of true hides home, and passing false resets the configuration to NONE.
            // MoveLeft hides both buttons and MoveRight brings home back.
            bar.LoadConfiguration(true, BarConfiguration.LEARN);
            Assert.True(home.activeSelf && back.activeSelf && learn.isShown);
            Assert.Equal(BarConfiguration.LEARN, bar.CurrentConfiguration);
            bar.LoadHome();
            Assert.True(home.activeSelf);
            Assert.False(back.activeSelf || learn.isShown);
            bar.LoadConfiguration(true, BarConfiguration.LEARN, true);
            Assert.False(home.activeSelf);
            bar.LoadConfiguration(false, 5);
            Assert.Equal(BarConfiguration.NONE, bar.CurrentConfiguration);
            Assert.False(learn.isShown || back.activeSelf);
            bar.MoveLeft();
            Assert.False(home.activeSelf || back.activeSelf);
            bar.MoveRight();
            Assert.True(home.activeSelf);

            s.Do("click OptionsButton");
            // With a popup open over options, the first escape closes only the popup and the
            // second returns to the main menu.
            PopupActivity.instance.ShowPopupOneButton("note", null, null);
            Assert.Equal(State.OPENED, PopupActivity.instance.state);
            Assert.Contains("OptionsGUI", s.Do("key escape"));
            Assert.NotEqual(State.OPENED, PopupActivity.instance.state);
            Assert.Contains(MENU, s.Do("key escape"));
        }
    }
}
