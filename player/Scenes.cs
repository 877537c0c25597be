// The host's part of the two scenes (the Unity scenes are not here): the objects that carry the project's
// scripts, under the names that the code looks up, and the repeated children that it counts or indexes.
// Everything else comes from the engine stand-in's blank placeholders.
using System;
using System.Reflection;
using UnityEngine;

/// <summary>
/// Builds the object trees of two scenes by name: each builder makes its roots inactive and
/// attaches scripts by name. It wires the fields that the scripts read, then activates all the
/// roots together through Wake.
/// </summary>
public static class Scenes
{
    public const string Loading = "MainLoadScene";
    public const string Main = "BsggScene";

    public static void Register()
    {
        Engine.RegisterScene(Loading, BuildLoading);
        Engine.RegisterScene(Main, BuildMain);
    }

    // Objects are made inactive and woken together at the end, as a scene wakes once it is whole.
    static GameObject Node(Transform parent, string name, params string[] scripts)
    {
        // A root is created new; a child is looked up under its parent by name or by a slash path
        // such as "BarGUI/btnHome", so the object must already be there for .gameObject to have
        // something to read. With no scripts given, Node does nothing more than this lookup.
        GameObject go = parent == null ? new GameObject(name) : parent.Find(name).gameObject;
        // Only roots are deactivated, because an inactive root keeps its whole subtree inactive in
        // the hierarchy until Wake.
        if (parent == null) go.SetActive(false);
        foreach (string s in scripts) Add(go, s);
        return go;
    }

    /// <summary>
    /// Adds the script by its string name; when that yields null, it tries the "Stubs" assembly
    /// under the bare name, then "UnityEngine.", then "Vuforia.". For example,
    /// "ImageTargetBehaviour" is tried as "ImageTargetBehaviour, Stubs" first.
    /// </summary>
    static Component Add(GameObject go, string script)
    {
        Component c = go.AddComponent(script);
        if (c == null) c = go.AddComponent(Type.GetType(script + ", Stubs") ?? Type.GetType("UnityEngine." + script + ", Stubs") ?? Type.GetType("Vuforia." + script + ", Stubs"));
        return c;
    }

    /// <summary>The scene's fade of a GUI: a TweenAlpha that waits until the code starts it.</summary>
    static void Fade(GameObject go, float from, float to, float duration)
    {
        // Reads a TweenAlpha that the object already carries, since Fade adds none.
        TweenAlpha fade = go.GetComponent<TweenAlpha>();
        fade.from = from; fade.to = to; fade.duration = duration;
        fade.enabled = false;
    }

    /// <summary>
    /// Each root's scripts get Awake as that root is activated, so the order of the arguments is
    /// the order of waking. In BuildMain, the root "Main" comes last.
    /// </summary>
    static void Wake(params GameObject[] roots) { foreach (GameObject r in roots) r.SetActive(true); }

    static void BuildLoading()
    {
        // The orthographic UI camera holds the three loading children. "GAv3" is the object by
        // whose name Analytics finds its GoogleAnalyticsV3.
        GameObject root = Node(null, "UI Root", "UIRoot");
        Transform cam = Node(root.transform, "Camera", "Camera").transform;
        cam.GetComponent<Camera>().orthographic = true;
        Node(cam, "LoadingScreenAppGUI", "LoadingScreenAppGUI");
        Node(cam, "LoadSystem", "UILabel");
        Node(cam, "backgroundTexture", "UITexture");
        GameObject ga = Node(null, "GAv3", "GoogleAnalyticsV3");
        GameObject common = Node(null, "CommonData");
        GameObject loader = Node(null, "MainLoadScene", "MainLoadScene");
        Wake(root, ga, common, loader);
    }

    /// <summary>
    /// Each name is used both as the child's name under the UI camera and as the script added to
    /// it.
    /// </summary>
    static readonly string[] Guis = {
        "LoadingGUI", "MainMenuGUI", "SystemSelectorGUI", "Visor3DGUI", "SelectedLabelGUI", "InfoGUI", "LabelsInfoGUI",
        "ProcessManagerGUI", "ExerciseMenuGUI", "SettingsExercisesGUI", "OptionsGUI" };

    static void BuildMain()
    {
        // cameras
        GameObject noAR = Node(null, "noARCamera", "Camera");
        // The tag lets Camera.main return this camera. The child camera of ARCamera gets the same
        // tag below.
        noAR.tag = "MainCamera";
        noAR.transform.position = new Vector3(0, 1, -5);
        GameObject path = Node(null, "noARCamera_path");
        GameObject pathCam = Node(path.transform, "camera", "Camera", "Animator", "CameraAnimatorTrigger");
        GameObject particles = Node(pathCam.transform, "particle_nervous_animation");
        foreach (string p in new[] { "p_action", "p_avise", "p_estimule", "p_reaction" }) Node(particles.transform, p);

        // interface
        GameObject root = Node(null, "UI Root", "UIRoot");
        Transform cam = Node(root.transform, "Camera", "Camera", "UICamera").transform;
        cam.GetComponent<Camera>().orthographic = true;
        foreach (string gui in Guis) Node(cam, gui, gui);
        // The child's name and its script differ here: ExerciseFindGUI carries ExercisesGUI.
        Node(cam, "ExerciseFindGUI", "ExercisesGUI");
        InfoGUI info = cam.Find("InfoGUI").GetComponent<InfoGUI>(); // the help bar's pages are the bar's own children
        // Assigns InfoGUI's three feedback fields to the objects under feedback_bar.
        info.feedback_bar_options = cam.Find("InfoGUI/feedback_bar/bar_options").gameObject;
        info.feedback_visor = cam.Find("InfoGUI/feedback_bar/visor_options").gameObject;
        info.feedback_system_icon = cam.Find("InfoGUI/feedback_bar/system_icon").gameObject;
        foreach (string system in new[] { "respiratory", "circulation", "skeletal", "muscular", "digestive", "excretory", "nervous", "reproductive" })
            Node(cam, "Visor3DGUI/add_system/" + system + "Button");
        Node(cam, "PopupGUI");
        Node(cam, "ClickPlayGUI");
        Node(cam, "BarGUI/btnHome"); Node(cam, "BarGUI/btnBack");
        Node(cam, "BarGUI/LearnBarConfiguration", "LearnBarConfiguration");
        Node(cam, "SelectedLabelGUI/SelectedLabel/Label_background/Label", "UILabel");
        Node(cam, "SettingsExercisesGUI/PanelFindTestExercise/panelTimeAnswer/title", "UILabel");
        Node(cam, "SettingsExercisesGUI/PopupTimer"); Node(cam, "SettingsExercisesGUI/PopupNumberQuestions");
        // LoadingGUI fades out from 1 to 0 in 0.5 s, SelectedLabelGUI fades in from 0 to 1 in 0.3
        // s, and BackgroundFadeOut fades from 1 to 0 in 1 s.
        Fade(cam.Find("LoadingGUI").gameObject, 1, 0, 0.5f);
        Fade(cam.Find("SelectedLabelGUI").gameObject, 0, 1, 0.3f);
        Fade(cam.Find("ProcessManagerGUI/BackgroundFadeOut").gameObject, 1, 0, 1f);
        // the process maps' points (the steps that share a place share its point)
        foreach (string map in new[] { "map_0/digestive_map:123456", "map_1/respiratory_map:12345", "map_1/circulation_map:12345", "map_0/excretory_map:134", "map_0/nervous_map:1236" })
            foreach (char n in map.Split(':')[1]) Node(cam, "ProcessManagerGUI/" + map.Split(':')[0] + "/point" + n, "UISprite", "TweenScale");
        // Four answer options, option0 to option3, each with a collider and a ButtonSendMessage.
        Transform test = Node(cam, "ExerciseFindGUI/testExercise").transform;
        for (int i = 0; i < 4; i++) Node(test, "option" + i, "BoxCollider", "ButtonSendMessage");
        // Each column gets label00 to label11, since the "00" format pads to two digits (i = 3
        // gives "label03"): 24 labels in all.
        Transform labels = cam.Find("LabelsInfoGUI");
        foreach (string column in new[] { "LeftColumn", "RightColumn" })
            for (int i = 0; i < 12; i++) Node(labels.Find(column), "label" + i.ToString("00"));

        // augmented reality (Main destroys what is not used without a camera)
        GameObject arCamera = Node(null, "ARCamera");
        arCamera.transform.position = new Vector3(0, 3, 0); // the device held above the marker, looking down
        arCamera.transform.rotation = Quaternion.Euler(90, 0, 0);
        Node(arCamera.transform, "Camera", "Camera").tag = "MainCamera";
        // toggleMode in AugmentedRealityActivity looks up "marker2" by name and calls refreshChild
        // on its MyTrackableEventHandler.
        GameObject marker2 = Node(null, "marker2", "ImageTargetBehaviour", "MyTrackableEventHandler");
        GameObject udt = Node(null, "UDT");
        Node(udt.transform, "UserDefinedTargetTemplate", "ImageTargetBehaviour", "MyTrackableEventHandler");
        GameObject builder = Node(null, "UserDefinedTargetBuilder", "MyUserDefinedTargetEventHandler");
        GameObject background = Node(null, "BackgroundCamera(Clone)");

        // the body and the program
        GameObject main = Node(null, "Main");
        // The body is filled while "Main" is still inactive, so its parts exist before any of
        // Main's scripts wake.
        BuildBody(Node(main.transform, "BodySystem", "dragableBody").transform);
        Add(main, "Visor_Manager");
        Add(main, "Main");

        Wake(noAR, path, root, arCamera, marker2, udt, builder, background, main);
    }

    /// <summary>
    /// Each row holds three names. The first is the prefix of the MBU_Manager field read (prefix +
    /// "_MBU_names"), the second the group under the body, and the third the system, which names
    /// the material. For example, the circulation row reads circulation_system_MBU_names into
    /// circulatory_system_group with Materials/circulation_mat.
    /// </summary>
    static readonly string[][] Groups = {
        new[] { "digestive_system", "digestive_system_group", "Digestive" },
        new[] { "respiratory_system", "respiratory_system_group", "Respiratory" },
        new[] { "circulation_system", "circulatory_system_group", "Circulation" },
        new[] { "muscular_system", "muscular_system_group", "Muscular" },
        new[] { "skeletal_system", "skeletal_system_group", "Skeletal" },
        new[] { "excretory_system", "excretory_system_group", "Excretory" },
        new[] { "central_nervous_system", "central_nervous_system_group", "Central_Nervous" },
        new[] { "reproductive_boy_system", "reproductive_boy_system_group", "Reproductive_Boy" },
        new[] { "reproductive_girl_system", "reproductive_girl_system_group", "Reproductive_Girl" },
    };

    // Parts that the code names with a side.
    static readonly string[] Sided = { "lungs", "pleura", "cerebellum", "cerebrum", "pectoralis_major", "external_abdominal_oblique",
        "internal_abdominal_oblique", "transversus_abdominis", "kidney", "sigmoid_colon", "penis" };

    /// <summary>One blank part for each name in MBU_Manager's lists, in its system's group; the shared parts in
    /// the common groups.</summary>
    static void BuildBody(Transform body)
    {
        // MBU_Manager, from the "Anatomy" assembly, is instantiated only so that its non-public
        // instance fields of part names can be read through reflection.
        Type manager = Type.GetType("MBU_Manager, Anatomy");
        object names = Activator.CreateInstance(manager);
        foreach (string[] g in Groups)
        {
            Transform group = body.Find(g[1]);
            group.gameObject.SetActive(false);
            string[] parts = (string[])manager.GetField(g[0] + "_MBU_names", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(names);
            foreach (string part in parts)
            {
                // A sided name becomes two objects (kidney gives kidney_left and kidney_right),
                // and urethra becomes urethra_1 to urethra_3. Any other name is used unchanged.
                if (Array.IndexOf(Sided, part) >= 0) { Part(group, part + "_left", g[2]); Part(group, part + "_right", g[2]); }
                else if (part == "urethra") { Part(group, "urethra_1", g[2]); Part(group, "urethra_2", g[2]); Part(group, "urethra_3", g[2]); }
                else Part(group, part, g[2]);
            }
        }
        // In each row the first entry is the group and the rest are its parts. All of them take
        // the "Common_Groups" material, which loads as Materials/common_groups_mat.
        string[][] common = {
            new[] { "teeth_group", "teeth" }, new[] { "mouth_group", "tongue", "mouth", "salivary_glands", "pharynx", "larynx", "nasal_cavity" },
            new[] { "pulmonary_veins_arteries", "pulmonary_vein", "pulmonary_artery" }, new[] { "renal_veins_arteries", "renal_artery", "renal_veins" } };
        foreach (string[] c in common)
        {
            Transform group = body.Find(c[0]);
            group.gameObject.SetActive(false);
            for (int i = 1; i < c.Length; i++) Part(group, c[i], "Common_Groups");
        }
        // The parent of each path is deactivated, not the path itself. skin_girl and skin_boy are
        // each reached twice, and this ends the same way.
        foreach (string skin in new[] { "skin_girl/hair", "skin_girl/body", "skin_boy/hair", "skin_boy/body_boy", "skin_girl_neutral/body_neutral", "skin_boy_neutral/body_boy_neutral" })
            body.Find(skin).parent.gameObject.SetActive(false);
        foreach (string anim in new[] { "teeth_group_anim", "mouth_group_anim", "circulation_group_anim" }) body.Find(anim).gameObject.SetActive(false);
    }

    static void Part(Transform group, string name, string system)
    {
        // Loads the material from Resources at Materials/ + lowercased system + "_mat"; for
        // example, "Reproductive_Boy" loads Materials/reproductive_boy_mat. It then adds a
        // MeshCollider and the MBU_ident script through Add.
        GameObject part = group.Find(name).gameObject;
        part.AddComponent<MeshRenderer>().material = Resources.Load<Material>("Materials/" + system.ToLowerInvariant() + "_mat");
        part.AddComponent<MeshCollider>();
        Add(part, "MBU_ident");
    }
}
