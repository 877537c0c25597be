/*
 * Follows the process tours, first through Session commands in the visor and then by driving
 * PU_Manager and ProcessManagerGUI directly. Tour opens a system and clicks the feedback bar twice
 * so the process button can be reached. The step counts asserted through the screen and through
 * PU_Manager agree: seven for digestive and eight for circulation.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class ProcessTests
{
    const AnatomySharedData.TYPE_SYSTEM DIGESTIVE = AnatomySharedData.TYPE_SYSTEM.DIGESTIVE_SYSTEM;
    const AnatomySharedData.TYPE_SYSTEM CIRCULATION = AnatomySharedData.TYPE_SYSTEM.CIRCULATION_SYSTEM;

    static Session Tour(string system)
    {
        Session s = new Session();
        s.Do("wait 5", "click LearnButton", "click " + system + "Button", "wait 3", "click feedback_bar", "click feedback_bar");
        return s;
    }

    [Fact]
    public void FollowTheDigestiveTourToItsEndAndRepeatIt()
    {
        using (Session s = Tour("Digestive"))
        {
            // The part of the visor dump after 'view:' is kept so the view can be compared after
            // leaving the tour.
            string visor = s.Screen;
            string screen = s.Do("click btnProcess", "wait 2");
            Assert.Contains("lbl_title_process: Digestive system", screen);
            Assert.Contains("label_number_process: 1/7", screen);
            HashSet<string> descriptions = new HashSet<string>();
            // Steps 2 to 7 must each bring a new description, read from after 'lbl_desc_process: '
            // to the end of its line. Only step 7 shows the repeat label.
            for (int step = 2; step <= 7; step++)
            {
                screen = s.Do("click step_button");
                Assert.Contains("label_number_process: " + step + "/7", screen);
                Assert.True(descriptions.Add(screen.Split("lbl_desc_process: ")[1].Split('\n')[0]));
                Assert.Equal(step == 7, screen.Contains("label_repeat_process: Repeat the tour"));
            }
            // Clicking past the last step wraps back to 1/7 and drops the repeat label.
            screen = s.Do("click step_button");
            Assert.Contains("label_number_process: 1/7", screen);
            Assert.DoesNotContain("label_repeat_process", screen);
            Assert.Equal(visor.Split("view:")[1], s.Do("click btnBack").Split("view:")[1]);
            foreach (string panel in new[] { "InfoGUI/descrip_background", "InfoGUI/tip_background" }) // the touched part's panel closes
            {
                // The button name comes from the panel path: splitting
                // 'InfoGUI/descrip_background' on / and _ gives 'descrip', so the click lands on
                // descrip_btn.
                Assert.Contains(panel, s.Do("tap stomach", "click " + panel.Split('/', '_')[1] + "_btn"));
                Assert.DoesNotContain(panel, s.Do("click btnProcess"));
                Assert.DoesNotContain(panel, s.Do("click btnBack"));
            }

            // the circulatory tour waits for the end of the camera path
            s.Start();
            s.Do("wait 5", "click LearnButton", "click CirculationButton", "wait 3");
            Assert.DoesNotContain("[ProcessManagerGUI/step_button]", s.Do("click btnProcess"));
            // Player.Do is called directly, so Session's Screen keeps the previous dump.
            Assert.Contains("note: nothing to click", s.Player.Do("click step_button"));
            Assert.Contains("[ProcessManagerGUI/step_button]", s.Do("wait 2"));
            Assert.Contains("label_number_process: 2/8", s.Do("click step_button"));

            s.Start();
            // Muscular has no tour, so btnProcess is not shown.
            Assert.DoesNotContain("btnProcess", s.Do("wait 5", "click LearnButton", "click MuscularButton", "wait 3"));
        }
    }

    [Fact]
    public void EachTourHasItsStepsAndEndsAtTheLast()
    {
        using (Session s = new Session())
        {
            foreach (string language in new[] { "EN", "AR" })
            {
                // language is static shared state. It is set before each PU_Manager is built and
                // put back to EN after the loop, so later tests start in English.
                AppPlayerPrefs.language = language;
                PU_Manager manager = new PU_Manager();
                // Step counts listed in the same order as the systems.
                int[] steps = { 7, 6, 8, 5, 7 };
                AnatomySharedData.TYPE_SYSTEM[] systems = { DIGESTIVE, AnatomySharedData.TYPE_SYSTEM.RESPIRATORY_SYSTEM, CIRCULATION,
                    AnatomySharedData.TYPE_SYSTEM.EXCRETORY_SYSTEM, AnatomySharedData.TYPE_SYSTEM.CENTRAL_NERVOUS_SYSTEM };
                for (int i = 0; i < systems.Length; i++)
                {
                    manager.Setup_System(systems[i]);
                    Assert.Equal(steps[i], manager.N_Steps);
                    for (int step = 0; step < steps[i]; step++)
                    {
                        Assert.Equal(step, manager.Current_Step);
                        Assert.NotEqual("", manager.Current_system.Description);
                        // Next_Step returns true only on the last step and does not move past it.
                        // For digestive's 7 steps it returns false for 0 to 5 and true at 6, and
                        // Current_Step stays at 6.
                        Assert.Equal(step == steps[i] - 1, manager.Next_Step());
                    }
                    Assert.Equal(steps[i] - 1, manager.Current_Step);
                    manager.Reset_System();
                    Assert.Equal(0, manager.Current_Step);
                }
            }
            AppPlayerPrefs.language = "EN";
        }
    }

    [Fact]
    public void StepsThatShareAPlaceLightTheSamePoint()
    {
        using (Session s = new Session())
        {
            s.Do("wait 5");
            ProcessManagerGUI gui = GameObject.Find("ProcessManagerGUI").GetComponent<ProcessManagerGUI>();
            // lit joins the names of the map's points whose TweenScale is enabled, which shows the
            // points that are lit.
            System.Func<GameObject, string> lit = map =>
            {
                string names = "";
                foreach (Transform p in map.transform) if (p.GetComponent<TweenScale>().enabled) names += p.name;
                return names;
            };
            gui.setupGUISystem(CIRCULATION);
            Assert.Equal("", lit(gui.circulation_map));
            // Circulation steps 1, 6 and 7 share point1, and step 3 then lights point3 alone.
            foreach (int step in new[] { 1, 6, 7 })
            {
                gui.enablePoint(step, CIRCULATION);
                Assert.Equal("point1", lit(gui.circulation_map));
            }
            gui.enablePoint(3, CIRCULATION);
            Assert.Equal("point3", lit(gui.circulation_map));
            // Excretory step 2 and nervous step 4 each light their own point. Setting up another
            // system leaves the earlier map dark, and hide clears the current one.
            gui.setupGUISystem(AnatomySharedData.TYPE_SYSTEM.EXCRETORY_SYSTEM);
            gui.enablePoint(2, AnatomySharedData.TYPE_SYSTEM.EXCRETORY_SYSTEM);
            Assert.Equal("point1", lit(gui.excretory_map));
            gui.setupGUISystem(AnatomySharedData.TYPE_SYSTEM.CENTRAL_NERVOUS_SYSTEM);
            gui.enablePoint(4, AnatomySharedData.TYPE_SYSTEM.CENTRAL_NERVOUS_SYSTEM);
            Assert.Equal("point3", lit(gui.nervous_map));
            Assert.Equal("", lit(gui.excretory_map));
            gui.hide();
            Assert.Equal("", lit(gui.nervous_map));
        }
    }
}
