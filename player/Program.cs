// The player: does the host's part of the app. It loads the loading scene (which loads the main scene),
// feeds the engine stand-in a user's input, one command a line, and prints what the screen shows after each.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Text;
using UnityEngine;

public static class Program
{
    public static int Main(string[] args)
    {
        Console.OutputEncoding = Encoding.UTF8;
        string platform = "LinuxPlayer", prefs = "anatomy.prefs";
        // Arguments are read in flag-value pairs, so a trailing flag without a value is ignored
        // and the defaults stay, while any unknown flag ends the run with exit code 2 before a
        // Player is made.
        for (int i = 0; i + 1 < args.Length; i += 2)
        {
            if (args[i] == "--platform") platform = args[i + 1];
            else if (args[i] == "--prefs") prefs = args[i + 1];
            else { Console.Error.WriteLine("usage: player [--platform NAME] [--prefs FILE]"); return 2; }
        }
        // The constructor has already loaded the first scene and run a frame, so the first screen
        // printed here shows what that scene put up.
        Player player = new Player(platform, prefs);
        Console.Write(player.Screen());
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            // Surrounding blanks are trimmed and empty lines skipped; "quit" ends the loop and the
            // program returns 0, as it does at end of input.
            line = line.Trim();
            if (line.Length == 0) continue;
            if (line == "quit") break;
            // Echoing the command before its output keeps each screen paired with the line that
            // caused it in the transcript.
            Console.WriteLine("> " + line);
            // Do indexes w[1] and w[2] and parses floats without checking, so too few words or a
            // non-number surface here and are reported without stopping the loop; any other
            // exception still ends the program.
            try { Console.Write(player.Do(line)); }
            catch (Exception e) when (e is IndexOutOfRangeException || e is FormatException) { Console.WriteLine("missing or bad arguments: " + line); }
        }
        return 0;
    }
}

public class Player
{
    public Player(string platform, string prefsFile)
    {
        Assembly.Load("Anatomy");
        Engine.Reset();
        // The platform name is parsed ignoring case, so "linuxplayer" works; an unknown name
        // throws, and Main does not catch it.
        Application.platform = (RuntimePlatform)Enum.Parse(typeof(RuntimePlatform), platform, true);
        // Mobile platforms get a fixed 1280x720 screen at 320 dpi, set before any scene is
        // registered or loaded.
        if (Application.isMobilePlatform) { UnityEngine.Screen.width = 1280; UnityEngine.Screen.height = 720; UnityEngine.Screen.dpi = 320; }
        PlayerPrefs.File = prefsFile;
        Scenes.Register();
        Application.LoadLevel(Scenes.Loading);
        Engine.Frame();
    }

    /// <summary>Carries out one command and returns the screen after it.</summary>
    public string Do(string command)
    {
        // Empty entries are dropped and the rest rejoined with single spaces, so "click  Main
        // Menu" gives arg "Main Menu"; arg is null for a bare command word.
        string[] w = command.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
        string arg = w.Length > 1 ? string.Join(" ", w, 1, w.Length - 1) : null;
        switch (w[0])
        {
            // Invariant culture makes "0.5" parse the same whatever the machine's locale.
            case "wait": Engine.Run(float.Parse(w[1], System.Globalization.CultureInfo.InvariantCulture)); break;
            case "click": Click(arg); break;
            case "tap": Tap(arg); break;
            case "drag": Drag(float.Parse(w[1], System.Globalization.CultureInfo.InvariantCulture), float.Parse(w[2], System.Globalization.CultureInfo.InvariantCulture)); break;
            case "slide": Slide(w[1], float.Parse(w[2], System.Globalization.CultureInfo.InvariantCulture)); break;
            case "key":
                // Only escape is known; this early return, like the default case, skips Screen(),
                // so queued notes stay for the next screen.
                if (arg != "escape") return "unknown key: " + arg + "\n";
                Input.PressKey(KeyCode.Escape); Engine.Frame(); break;
            // Any third word other than "found" counts as lost, so "marker marker2 lost" sets
            // NOT_FOUND.
            case "marker": Marker(w[1], w[2] == "found"); break;
            default: return "unknown command: " + command + "\n";
        }
        return Screen();
    }

    // ---- input ----
    static string PathOf(Transform t)
    {
        // The path is built from the object up to its root; the "UI Root/Camera/" prefix is cut,
        // so UI Root/Camera/Menu/btnStart prints as Menu/btnStart.
        string p = t.name;
        for (Transform a = t.parent; a != null; a = a.parent) p = a.name + "/" + p;
        return p.StartsWith("UI Root/Camera/") ? p.Substring("UI Root/Camera/".Length) : p;
    }

    /// <summary>
    /// Prefixing both sides with "/" makes the name match only whole trailing segments: "btnStart"
    /// matches "Menu/btnStart" but not "Menu/xbtnStart".
    /// </summary>
    static bool EndsWith(Transform t, string name) { string p = "/" + PathOf(t); return p.EndsWith("/" + name); }

    static bool Clickable(GameObject go)
    {
        // Only the first BoxCollider is consulted; an active object with none counts as clickable.
        BoxCollider box = go.GetComponents<BoxCollider>().Length > 0 ? go.GetComponents<BoxCollider>()[0] : null;
        return go.activeInHierarchy && (box == null || box.enabled);
    }

    /// <summary>Whether a script on the object takes NGUI's OnClick.</summary>
    static bool Receiver(GameObject go)
    {
        foreach (MonoBehaviour m in go.GetComponents<MonoBehaviour>())
            if (m.GetType().GetMethod("OnClick", BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic) != null) return true;
        return false;
    }

    void Click(string name)
    {
        GameObject target = null;
        // The first object in AllObjects order whose path ends with the name and is clickable
        // wins.
        foreach (GameObject go in Engine.AllObjects())
            if (EndsWith(go.transform, name) && Clickable(go)) { target = go; break; }
        // A miss becomes a note, printed at the top of the next screen, instead of an error.
        if (target == null) { Notes.Add("nothing to click: " + name); return; }
        // OnClick is sent to the object, then two frames run before the screen is read.
        target.SendMessage("OnClick");
        Engine.Frame();
        Engine.Frame();
    }

    static GameObject Body() { foreach (GameObject go in Engine.AllObjects()) if (go.name == "BodySystem") return go; return null; }

    void Tap(string name)
    {
        GameObject part = null;
        GameObject body = Body();
        // The body's active transforms, itself included, are searched for an enabled first
        // MeshCollider whose name is exact or carries a side suffix, so "tap lung" can pick
        // lung_left.
        if (name != null && body != null)
            foreach (Transform t in body.GetComponentsInChildren<Transform>())
                if (t.gameObject.activeInHierarchy && t.GetComponents<MeshCollider>().Length > 0 && t.GetComponents<MeshCollider>()[0].enabled && (t.name == name || t.name == name + "_left" || t.name == name + "_right"))
                { part = t.gameObject; break; }
        if (name != null && part == null) Notes.Add("no visible part: " + name);
        // With no name, or no match, the tap lands at the screen centre; with a match and a main
        // camera, at the part's projected screen position.
        Vector2 at = new Vector2(UnityEngine.Screen.width / 2f, UnityEngine.Screen.height / 2f);
        Camera cam = Camera.main;
        if (part != null && cam != null) at = cam.WorldToScreenPoint(part.transform.position);
        // The part is held as the touched object over the press and release frames and cleared
        // before the final frame.
        Physics.touched = part;
        Input.Pointer(at, true); Engine.Frame();
        Input.Pointer(at, false); Engine.Frame();
        Physics.touched = null;
        Engine.Frame();
    }

    void Drag(float dx, float dy)
    {
        Vector2 at = new Vector2(UnityEngine.Screen.width / 2f, UnityEngine.Screen.height / 2f);
        Input.Pointer(at, true); Engine.Frame();
        // Five moves split the offset evenly: drag 100 0 moves to +20, +40, +60, +80 and +100
        // pixels, each followed by a frame.
        const int steps = 5;
        for (int i = 1; i <= steps; i++) { Input.Move(at + new Vector2(dx, dy) * ((float)i / steps)); Engine.Frame(); }
        Input.Pointer(at + new Vector2(dx, dy), false); Engine.Frame();
        Engine.Frame();
    }

    void Slide(string name, float value)
    {
        // The slider is found by path suffix like click; its value is set directly and one frame
        // runs.
        foreach (UISlider s in UnityEngine.Object.FindObjectsOfType<UISlider>())
            if (EndsWith(s.transform, name)) { s.value = value; Engine.Frame(); return; }
        Notes.Add("no slider: " + name);
    }

    void Marker(string name, bool found)
    {
        // Markers match on their exact name, not on a path suffix.
        foreach (Vuforia.TrackableBehaviour t in UnityEngine.Object.FindObjectsOfType<Vuforia.TrackableBehaviour>())
            if (t.name == name) { t.SetStatus(found ? Vuforia.TrackableBehaviour.Status.TRACKED : Vuforia.TrackableBehaviour.Status.NOT_FOUND); Engine.Frame(); return; }
        Notes.Add("no marker: " + name);
    }

    // ---- the screen ----
    readonly List<string> Notes = new List<string>();
    /// <summary>
    /// Index of the first entry in Engine.Errors not yet printed, so each error appears on exactly
    /// one screen.
    /// </summary>
    int errorsShown;

    public string Screen()
    {
        StringBuilder s = new StringBuilder();
        // Notes are printed once and then cleared.
        foreach (string n in Notes) s.Append("note: ").Append(n).Append('\n');
        Notes.Clear();
        GameObject ui = null;
        // No break: if several roots are named "UI Root", the last one is used.
        foreach (Transform r in Engine.Roots) if (r.name == "UI Root") ui = r.gameObject;
        if (ui != null)
            foreach (Transform t in ui.GetComponentsInChildren<Transform>())
            {
                GameObject go = t.gameObject;
                UILabel label = go.GetComponents<UILabel>().Length > 0 ? go.GetComponents<UILabel>()[0] : null;
                // A label shows only when enabled, with non-blank text and visible alpha; its line
                // breaks print as " / ".
                if (label != null && label.enabled && label.text.Trim().Length > 0 && label.finalAlpha > 0)
                {
                    s.Append(PathOf(t)).Append(": ").Append(label.text.Replace("\n", " / "));
                    Color32 c = label.color;
                    // Colour is printed only when not white, alpha ignored: a red label 255,0,0
                    // gets " (colour ff0000)".
                    if (c.r != 255 || c.g != 255 || c.b != 255) s.AppendFormat(" (colour {0:x2}{1:x2}{2:x2})", c.r, c.g, c.b);
                    s.Append('\n');
                }
                // Bracketed lines list the clickable objects with an OnClick script, by the same
                // path that click matches.
                if (Receiver(go) && Clickable(go))
                {
                    UISprite sprite = null; // the button's icon, when the code names its sprite
                    // The last child named "icon" that has a UISprite supplies the sprite.
                    foreach (Transform c in t) if (c.name == "icon" && c.GetComponents<UISprite>().Length > 0) sprite = c.GetComponents<UISprite>()[0];
                    s.Append('[').Append(PathOf(t)).Append(']').Append(sprite != null && sprite.spriteName != "" ? " icon: " + sprite.spriteName : "").Append('\n');
                }
            }
        // Sounds played since the last screen are listed once, then cleared.
        foreach (string clip in AudioSource.Played) s.Append("sound: ").Append(clip).Append('\n');
        AudioSource.Played.Clear();
        for (; errorsShown < Engine.Errors.Count; errorsShown++) s.Append("error: ").Append(Engine.Errors[errorsShown]).Append('\n');
        string view = View();
        if (view != null) s.Append(view).Append('\n');
        return s.ToString();
    }

    /// <summary>The 3D view: the active camera, its distance and turn, the body groups that show, the selected
    /// and transparent parts, and in augmented reality the marker that holds the body and its pose.</summary>
    static string View()
    {
        GameObject body = Body();
        if (body == null) return null;
        Camera cam = null;
        // The first camera outside the UI Root hierarchy is taken as the 3D view's camera.
        foreach (Camera c in Camera.allCameras) if (c.transform.root.name != "UI Root") { cam = c; break; }
        StringBuilder v = new StringBuilder("view:");
        if (cam != null)
        {
            string camName = cam.transform.parent != null ? cam.transform.parent.name + "/" + cam.name : cam.name;
            Vector3 target = body.transform.position;
            // Distance is measured to the first object named objNull when there is one, otherwise
            // to the body's position.
            foreach (GameObject go in Engine.AllObjects()) if (go.name == "objNull") { target = go.transform.position; break; }
            Vector3 turn = cam.transform.eulerAngles;
            // Adding 0f turns a negative zero angle into zero before formatting.
            v.AppendFormat(" camera {0} distance {1:F1} turn ({2:F0}, {3:F0})", camName, Vector3.Distance(cam.transform.position, target), turn.x + 0f, turn.y + 0f);
        }
        List<string> groups = new List<string>(), selected = new List<string>(), transparent = new List<string>();
        foreach (Transform g in body.transform)
        {
            // Only active groups with children are listed, with "_group" and "_system" removed:
            // "skeleton_system" prints as "skeleton".
            if (!g.gameObject.activeInHierarchy || g.childCount == 0) continue;
            groups.Add(g.name.Replace("_group", "").Replace("_system", ""));
            foreach (Transform p in g)
            {
                if (!p.gameObject.activeInHierarchy) continue;
                Renderer r = p.GetComponents<Renderer>().Length > 0 ? p.GetComponents<Renderer>()[0] : null;
                // Only the first Renderer is checked; a part with none, or disabled, or without
                // material is skipped.
                if (r == null || r.material == null || !r.enabled) continue;
                // The four selection material prefixes take precedence; a part is listed as
                // transparent only if it matched none and its material name ends in "_trans".
                if (Array.Exists(new[] { "selected_material", "exercise_test_material", "correct_material", "incorrect_material" }, r.material.name.StartsWith)) selected.Add(p.name + " (" + r.material.name + ")");
                else if (r.material.name.EndsWith("_trans")) transparent.Add(p.name);
            }
        }
        v.Append("; showing ").Append(groups.Count > 0 ? string.Join(", ", groups) : "nothing");
        if (body.transform.localEulerAngles != Vector3.zero) v.AppendFormat("; body turn {0}", body.transform.localEulerAngles);
        if (selected.Count > 0) v.Append("; selected ").Append(string.Join(", ", selected));
        if (transparent.Count > 0) v.Append("; transparent ").Append(string.Join(", ", transparent));
        Transform holder = body.transform.parent;
        // AR details are added only when the body hangs under an object named "marker..." and the
        // camera sits under ARCamera.
        if (holder != null && holder.name.StartsWith("marker") && cam != null && cam.transform.parent != null && cam.transform.parent.name == "ARCamera")
        {
            // A holder without a TrackableBehaviour prints its status as "-".
            Vuforia.TrackableBehaviour t = holder.GetComponents<Vuforia.TrackableBehaviour>().Length > 0 ? holder.GetComponents<Vuforia.TrackableBehaviour>()[0] : null;
            v.AppendFormat("; AR marker {0} {1}, body {2}, pose {3}, at {4}", holder.name, t != null ? t.CurrentStatus.ToString() : "-",
                body.activeInHierarchy ? "shown" : "hidden", body.transform.localEulerAngles, body.transform.localPosition);
        }
        return v.ToString();
    }
}
