/*
 * Drives Android and default sessions through the digestive visor and checks the screen text for
 * augmented reality. It covers switching cameras, marker tracking and the body's pose, user-built
 * targets, and going back to 3D for an exercise or when the camera option is off. Visor is the
 * shared setup for every test, and Holder reports which object the body hangs under after a target
 * is built.
 */
using UnityEngine;
using Xunit;

public class AugmentedRealityTests
{
    /// <summary>
    /// Returns the screen text captured after "wait 3", so callers can read the options listed
    /// there. The two feedback_bar clicks that follow have their output dropped.
    /// </summary>
    static string Visor(Session s)
    {
        string help = s.Do("wait 5", "click LearnButton", "click DigestiveButton", "wait 3");
        s.Do("click feedback_bar", "click feedback_bar");
        return help;
    }

    /// <summary>
    /// Gives the name of the parent of BodySystem, which the tests expect to be the marker that
    /// holds the body ("marker1" or "marker2").
    /// </summary>
    static string Holder() { return GameObject.Find("BodySystem").transform.parent.name; }

    [Fact]
    public void BodyStandsOnTheMarkerInAugmentedRealityAndAnExerciseGoesBackTo3D()
    {
        // The "Android" argument gives a session with augmented reality. The no-argument session
        // in the next test offers none of it.
        using (Session s = new Session("Android"))
        {
            string help = Visor(s);
            Assert.Contains("bar_options/option2/title: AUGMENTED REALITY", help);
            Assert.Contains("bar_options/option3/title: POSITION", help);
            Assert.Contains("view: camera noARCamera", s.Screen);

            string v = s.Do("click btnRA");
            Assert.Contains("view: camera ARCamera/Camera", v);
            Assert.Contains("AR marker marker2 NOT_FOUND, body hidden", v);
            Assert.Contains("[BarGUI/LearnBarConfiguration/btnPositionBody] icon: stand_up", v);
            Assert.Contains("AR marker marker2 TRACKED, body shown", s.Do("marker marker2 found"));
            Assert.Contains("SelectedLabel/Label_background/Label: STOMACH", s.Do("tap stomach"));
            Assert.DoesNotContain("Label: STOMACH", s.Do("marker marker2 lost"));
            Assert.Contains("body hidden", s.Screen);

            v = s.Do("click btnPositionBody");
            Assert.Contains("icon: lie_down", v);
            // Replace folds negative zero, so a component like -0.00001, printed with F1 as
            // "-0.0", still matches "0.0".
            Assert.Contains("pose (0.0, 0.0, 0.0)", v.Replace("-0.0", "0.0"));
            Assert.Contains("pose (90.0, 0.0, 0.0)", s.Do("click btnPositionBody").Replace("-0.0", "0.0"));

            v = s.Do("click btnBuildTarget");
            Assert.Contains("ClickPlayGUI/hint_label: Your marker is ready", v);
            Assert.Contains("AR marker marker1 NOT_FOUND, body hidden", v);
            Assert.Contains("AR marker marker1 TRACKED, body shown", s.Do("marker marker1 found"));
            // A marker name that does not exist gives a note instead of a tracking line.
            Assert.Contains("note: no marker: marker9", s.Do("marker marker9 found"));

            // Leaving for a Find exercise must drop the AR camera, every marker line and the
            // ClickPlayGUI screen.
            v = s.Do("click btnHome", "click ExercisesButton", "click FindButton", "click DigestiveSystem", "click aceptButton", "wait 1");
            Assert.Contains("ExerciseFindGUI/upperBar/textQuestion: FIND", v);
            Assert.Contains("view: camera noARCamera", v);
            Assert.DoesNotContain("AR marker", v);
            Assert.DoesNotContain("ClickPlayGUI", v);
        }
    }

    [Fact]
    public void WithoutCameraNothingOfAugmentedRealityShows()
    {
        using (Session s = new Session())
        {
            Assert.DoesNotContain("AUGMENTED REALITY", Visor(s));
            Assert.DoesNotContain("btnRA", s.Screen);
            Assert.Contains("note: nothing to click: btnRA", s.Do("click btnRA"));
            Assert.Contains("note: no marker: marker2", s.Do("marker marker2 found"));
            Assert.DoesNotContain("AR marker", s.Screen);
        }
    }

    [Fact]
    public void LostMarkerHidesTheBodyOnlyInAugmentedReality()
    {
        using (Session s = new Session("Android"))
        {
            Visor(s);
            // Outside augmented reality a lost marker leaves the body showing. This also holds
            // after AR was turned on and then off again.
            Assert.Contains("showing digestive", s.Do("marker marker2 lost"));
            s.Do("click btnRA", "marker marker2 found", "click btnRA");
            Assert.Contains("view: camera noARCamera", s.Screen);
            Assert.Contains("showing digestive", s.Do("marker marker2 lost"));
            Assert.DoesNotContain("btnPositionBody", s.Screen);
        }
    }

    [Fact]
    public void NextSystemKeepsAugmentedRealityAndThePositionIconMatchesThePose()
    {
        using (Session s = new Session("Android"))
        {
            Visor(s);
            string v = s.Do("click btnRA", "click btnBack", "click RespiratoryButton", "wait 3");
            Assert.Contains("view: camera ARCamera/Camera", v);
            Assert.Contains("[BarGUI/LearnBarConfiguration/btnPositionBody] icon: stand_up", v);
            Assert.Contains("icon: lie_down", s.Do("click btnPositionBody"));
        }
    }

    [Fact]
    public void OffRaButtonShowsThePermissionPopupInsteadOfAugmentedReality()
    {
        using (Session s = new Session("Android"))
        {
            Visor(s);
            // Turns the AR option off directly on the first LearnBarConfiguration found, so that
            // btnRA opens the camera permission popup instead.
            LearnBarConfiguration learnBar = UnityEngine.Object.FindObjectsOfType<LearnBarConfiguration>()[0];
            learnBar.ToogleRA(false);
            string v = s.Do("click btnRA");
            Assert.Contains("PopupGUI/text: Allow the app to use the camera", v);
            Assert.Contains("view: camera noARCamera", v);
            // A second popup is opened over the permission popup. One btnAccept click must then
            // leave no PopupGUI line, AR must stay off, and tapping must still select parts.
            PopupActivity.instance.ShowPopupOneButton("note", learnBar.gameObject, "popupPermisionRA"); // over the modal one
            v = s.Do("click btnAccept");
            Assert.DoesNotContain("PopupGUI", v);
            Assert.False(AugmentedRealityActivity.IsAR);
            Assert.Contains("SelectedLabel/Label_background/Label: STOMACH", s.Do("tap stomach"));
        }
    }

    [Fact]
    public void OnTabletTheUserTargetTakesTheBodyAlsoOutsideTheClickPlayScreen()
    {
        // Runs twice in fresh sessions: first as a tablet, then at the default dpi.
        foreach (bool tablet in new[] { true, false })
            using (Session s = new Session("Android"))
            {
                if (tablet) Screen.dpi = 160; // 1280x720 at 160 dpi: a 9-inch screen
                Visor(s);
                s.Do("click btnRA", "click btnBuildTarget", "click btnRA");
                Assert.Equal("marker2", Holder());
                // Vuforia hands in the user's target again while the visor is in 3D
                GameObject.Find("UserDefinedTargetBuilder").GetComponent<MyUserDefinedTargetEventHandler>().OnNewTrackableSource(new Vuforia.TrackableSource());
                // On a tablet the repeated target moves the body to marker1 even in 3D. Otherwise
                // it stays on marker2, and either way the visor still shows the digestive system.
                Assert.Equal(tablet ? "marker1" : "marker2", Holder());
                Assert.Contains("showing digestive", s.Do("wait 0"));
            }
    }
}
