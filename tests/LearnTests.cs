/*
 * Drives the Learn visor through Session command strings and checks the returned screen dumps.
 * Once a system has loaded, it reaches into Visor_Manager and LabelsInfoManager directly. Visor
 * gives each test a fresh session already inside a chosen system. The tests dispose that session
 * through using, so its temporary prefs file is deleted.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class LearnTests
{
    /// <summary>
    /// Starts from a new prefs file and walks the main menu, Learn and the system's button, with
    /// waits around the loads. The caller owns the returned session and must dispose it.
    /// </summary>
    static Session Visor(string system)
    {
        Session s = new Session();
        s.Do("wait 5", "click LearnButton", "click " + system + "Button", "wait 3");
        return s;
    }

    [Fact]
    public void ExploreTheDigestiveSystemInTheVisor()
    {
        using (Session s = Visor("Digestive"))
        {
            Assert.Contains("feedback_bar/bar_options/option1/title: PROCESS", s.Screen);
            Assert.DoesNotContain("visor_options", s.Screen);
            Assert.DoesNotContain("system_icon", s.Screen);
            // The first click on feedback_bar swaps bar_options for visor_options and system_icon.
            // The second click removes the bar entirely.
            string second = s.Do("click feedback_bar");
            Assert.Contains("feedback_bar/visor_options/descriptionTitle: DESCRIPTION", second);
            Assert.Contains("feedback_bar/system_icon/systemText: SYSTEMS", second);
            Assert.DoesNotContain("bar_options", second);
            Assert.DoesNotContain("feedback_bar", s.Do("click feedback_bar"));
            string screen = s.Do("tap stomach");
            Assert.Contains("Label: STOMACH", screen);
            Assert.Contains("[Visor3DGUI/alpha_btn]", screen);
            Assert.Contains("selected stomach (selected_material)", screen);
            // descrip_btn and tip_btn switch between two panels, each with its own descrip_label.
            // Colour tags such as [ffffff] stay in the dumped text.
            Assert.Contains("descrip_label: The [ffffff]stomach[-]", s.Do("click descrip_btn"));
            Assert.Contains("tip_background/descrip_label:", s.Do("click tip_btn"));
            Assert.Contains("descrip_background/descrip_label: The", s.Do("click descrip_btn"));
            // alpha_btn toggles between the translucent and the normal selected material, so two
            // clicks return to the starting state.
            Assert.Contains("selected stomach (selected_material_trans)", s.Do("click alpha_btn"));
            Assert.Contains("selected stomach (selected_material)", s.Do("click alpha_btn"));
            Assert.Contains("Label: LIVER", s.Do("tap liver"));
            // A tap that names no part clears the selection.
            Assert.DoesNotContain("selected", s.Do("tap"));
            s.Do("click btnAddSystems");
            // The same system button adds skeletal to the shown list on the first click and
            // removes it on the second.
            Assert.Contains("showing digestive, skeletal", s.Do("click skeletalButton"));
            Assert.DoesNotContain("skeletal", s.Do("click skeletalButton"));
            Assert.Contains("LabelsInfoGUI/RightColumn/label01/bg/title: STOMACH", s.Do("click labels_btn", "wait 1"));
            Assert.DoesNotContain("LabelsInfoGUI", s.Do("click labels_btn", "wait 1"));

            // Start makes a new Player on the same prefs file, so anything saved above carries
            // over. The reproductive system opens with no feedback_bar, and its icons switch
            // between the boy and girl models.
            s.Start();
            Assert.DoesNotContain("feedback_bar", s.Do("wait 5", "click LearnButton", "click ReproductiveButton", "wait 3"));
            Assert.Contains("showing reproductive_boy", s.Do("click male_icon", "wait 2"));
            Assert.Contains("showing reproductive_girl", s.Do("click female_icon", "wait 2"));
        }
    }

    [Fact]
    public void LinkedSystemsFollowTheMainSystemAndBringTheirCommonGroups()
    {
        using (Session s = Visor("Digestive"))
        {
            Visor_Manager visor = MainActivity.getInstance().managerVisor;
            Assert.False(visor.respiratory_system_group.activeSelf);
            Assert.False(visor.pulmonary_veins_arteries.activeSelf);
            // Adding a linked system shows its group plus shared groups such as
            // pulmonary_veins_arteries, but the boy reproductive group stays hidden when linked.
            // Removing respiratory hides both again, while the main digestive group stays on.
            visor.addLinkedSystem(AnatomySharedData.TYPE_SYSTEM.RESPIRATORY_SYSTEM);
            Assert.True(visor.respiratory_system_group.activeSelf);
            Assert.True(visor.pulmonary_veins_arteries.activeSelf);
            visor.addLinkedSystem(AnatomySharedData.TYPE_SYSTEM.REPRODUCTIVE_BOY_SYSTEM);
            Assert.False(visor.reproductive_boy_system_group.activeSelf);
            visor.removeLinkedSystem(AnatomySharedData.TYPE_SYSTEM.RESPIRATORY_SYSTEM);
            Assert.False(visor.respiratory_system_group.activeSelf);
            Assert.False(visor.pulmonary_veins_arteries.activeSelf);
            Assert.True(visor.digestive_system_group.activeSelf);

            // A part linked again with one side only hides as a single part
            MBU kidney = new MBU("kidney", "", "", AnatomySharedData.TYPE_SYSTEM.EXCRETORY_SYSTEM);
            GameObject left = visor.excretory_system_group.transform.Find("kidney_left").gameObject;
            // The kidney gets both sides, is cleared with cleanGO, then gets only the left side
            // back. hideGO must then deactivate that left object.
            kidney.setGO(left, true);
            kidney.setGO(visor.excretory_system_group.transform.Find("kidney_right").gameObject, true);
            kidney.cleanGO();
            kidney.setGO(left, true);
            kidney.hideGO();
            Assert.False(left.activeSelf);
        }
    }

    [Fact]
    public void LabelsGoToTheSideOfTheirPartNearestToItsHeight()
    {
        using (Session s = Visor("Digestive"))
        {
            Visor_Manager visor = MainActivity.getInstance().managerVisor;
            // Every digestive part is first parked at y -10, so only the three parts placed below
            // compete for the upper rows.
            foreach (Transform part in visor.digestive_system_group.transform) part.position = new Vector3(0, -10, 0);
            visor.digestive_system_group.transform.Find("liver").position = new Vector3(-0.5f, 0.2f, 0);
            visor.digestive_system_group.transform.Find("stomach").position = new Vector3(0.5f, 0.2f, 0);
            visor.digestive_system_group.transform.Find("esophagus").position = new Vector3(0, 0.4f, 0);
            List<float> ys = new List<float>();
            // Thirteen row heights from 1 down to -1 in steps of 2/12: i 0 gives 1, i 6 gives 0
            // and i 12 gives -1.
            for (int i = 0; i <= 12; i++) ys.Add(1f - i * 2f / 12);
            LabelsInfoManager labels = new LabelsInfoManager(ys);
            labels.getLabelsToPlaced(AnatomySharedData.TYPE_SYSTEM.DIGESTIVE_SYSTEM);
            // Liver sits left and stomach sits right at the same height, so they must share an
            // index. Esophagus is higher at 0.4, and because the rows run downward it must come
            // earlier in the left list. For example, 0.2 is nearest ys[5] (about 0.167) and 0.4 is
            // nearest ys[4] (about 0.333).
            int liver = labels.ListLabelsLeft.FindIndex(l => l.TitleLabel == "LIVER");
            int stomach = labels.ListLabelsRight.FindIndex(l => l.TitleLabel == "STOMACH");
            int esophagus = labels.ListLabelsLeft.FindIndex(l => l.TitleLabel == "ESOPHAGUS");
            Assert.True(liver >= 0 && stomach >= 0 && esophagus >= 0);
            Assert.Equal(liver, stomach);
            Assert.True(esophagus < liver);
            Assert.DoesNotContain(labels.ListLabelsRight, l => l.TitleLabel == "LIVER");
        }
    }
}
