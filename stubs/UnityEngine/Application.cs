// Stand-in for the Unity engine (UnityEngine): Application, scene loading, the device (Screen,
// WebCamTexture) and PlayerPrefs. The device and the prefs file are the player's settings.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace UnityEngine
{
    public enum RuntimePlatform { OSXEditor, OSXPlayer, WindowsPlayer, WindowsEditor, IPhonePlayer, Android, LinuxPlayer, WebGLPlayer }

    public static class Application
    {
        /// <summary>The device that the engine reports (the player's --platform).</summary>
        public static RuntimePlatform platform = RuntimePlatform.LinuxPlayer;
        public static bool isMobilePlatform { get { return platform == RuntimePlatform.Android || platform == RuntimePlatform.IPhonePlayer; } }
        public static string loadedLevelName { get; internal set; }

        public static AsyncOperation LoadLevelAsync(string name) { return new AsyncOperation(name); }
        /// <summary>
        /// The scene is replaced at once, inside this call. Unity finishes such a load only in the
        /// following frame.
        /// </summary>
        public static void LoadLevel(string name) { loadedLevelName = name; Engine.LoadScene(name); }
    }

    /// <summary>A scene load that runs over some frames, then replaces the scene.</summary>
    public class AsyncOperation : YieldInstruction
    {
        const int Frames = 10;
        static readonly List<AsyncOperation> running = new List<AsyncOperation>();
        readonly string scene;
        int frames;
        public bool isDone { get; private set; }
        /// <summary>
        /// Every async load here takes exactly ten Frame calls before it can activate. Progress
        /// climbs by 0.09 a frame up to 0.9 (0.45 after five frames) and reads 1 only once isDone
        /// is set.
        /// </summary>
        public float progress { get { return isDone ? 1f : 0.9f * frames / Frames; } }
        public bool allowSceneActivation = true;

        internal AsyncOperation(string scene) { this.scene = scene; running.Add(this); }

        internal static void Advance()
        {
            foreach (AsyncOperation op in running.ToArray())
            {
                if (op.frames < Frames) { op.frames++; continue; }
                if (!op.allowSceneActivation) continue;
                running.Remove(op);
                Application.loadedLevelName = op.scene;
                Engine.LoadScene(op.scene);
                op.isDone = true;
            }
        }
    }

    public static class Screen
    {
        public static int width = 1280;
        public static int height = 720;
        public static float dpi = 160;
    }


    public struct WebCamDevice
    {
        public string name { get; internal set; }
    }

    public class WebCamTexture : Texture
    {
        /// <summary>One back camera on a mobile device, none elsewhere.</summary>
        public static WebCamDevice[] devices
        {
            // The devices come from the platform setting alone: one fixed camera on Android or
            // iOS, none elsewhere, whatever hardware runs the player.
            get { return Application.isMobilePlatform ? new[] { new WebCamDevice { name = "Camera 0" } } : new WebCamDevice[0]; }
        }
    }

    /// <summary>Kept in a file (the player's --prefs); Save writes it.</summary>
    public static class PlayerPrefs
    {
        static string file;
        static Dictionary<string, string> values = new Dictionary<string, string>();

        public static string File
        {
            get { return file; }
            set
            {
                file = value;
                values = new Dictionary<string, string>();
                if (file != null && System.IO.File.Exists(file))
                    foreach (string line in System.IO.File.ReadAllLines(file))
                    {
                        int tab = line.IndexOf('\t');
                        if (tab > 0) values[line.Substring(0, tab)] = line.Substring(tab + 1).Replace("\\n", "\n");
                    }
            }
        }

        public static bool HasKey(string key) { return values.ContainsKey(key); }
        public static int GetInt(string key, int def = 0)
        {
            string v; int i;
            // Values are stored untyped, as text. A key written with SetInt therefore reads back
            // through GetString as its digits, while Unity keeps each key's type and gives the
            // default instead.
            return values.TryGetValue(key, out v) && int.TryParse(v, NumberStyles.Integer, CultureInfo.InvariantCulture, out i) ? i : def;
        }
        public static string GetString(string key, string def = "")
        {
            string v;
            return values.TryGetValue(key, out v) ? v : def;
        }
        public static void SetInt(string key, int value) { values[key] = value.ToString(CultureInfo.InvariantCulture); }
        public static void SetFloat(string key, float value) { values[key] = value.ToString(CultureInfo.InvariantCulture); }
        public static void SetString(string key, string value) { values[key] = value ?? ""; }
        public static void Save()
        {
            if (file == null) return;
            List<string> lines = new List<string>();
            foreach (KeyValuePair<string, string> kv in values) lines.Add(kv.Key + "\t" + kv.Value.Replace("\n", "\\n"));
            System.IO.File.WriteAllLines(file, lines);
        }
    }
}
