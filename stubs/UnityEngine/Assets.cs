// Stand-in for the Unity engine (UnityEngine): Resources and the asset types, sound and animation.
// Resources.Load(path) loads src/Resources/<path>.<ext> (copied beside the build); the extension gives
// the type; the art is blank placeholders. No file gives null, as in Unity.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public class TextAsset : Object
    {
        public string text { get; internal set; }
        /// <summary>
        /// The bytes are re-encoded from the text as UTF-8, so a binary .bytes file does not come
        /// back byte for byte as it would in Unity.
        /// </summary>
        public byte[] bytes { get { return System.Text.Encoding.UTF8.GetBytes(text); } }
    }

    public class AudioClip : Object
    {
        /// <summary>
        /// Every clip reports one second, whatever its file holds.
        /// </summary>
        public float length = 1;
    }

    /// <summary>A placeholder animator controller: its text names the message that ends each clip.</summary>
    public class RuntimeAnimatorController : Object
    {
        internal string[] endMessages = new string[0];
    }

    public class AnimationClip : Object { public float length = 1; }

    public static class Resources
    {
        /// <summary>Where the Resources folder is (beside the build, or a path set by the host).</summary>
        public static string Root = Path.Combine(AppContext.BaseDirectory, "Resources");
        static readonly Dictionary<string, Object> loaded = new Dictionary<string, Object>();

        public static Object Load(string path)
        {
            Object asset;
            if (loaded.TryGetValue(path, out asset)) return asset;
            string dir = Path.Combine(Root, Path.GetDirectoryName(path) ?? "");
            string name = Path.GetFileName(path);
            if (!Directory.Exists(dir)) return null;
            foreach (string file in Directory.GetFiles(dir, name + ".*"))
            {
                if (Path.GetFileNameWithoutExtension(file) != name) continue;
                switch (Path.GetExtension(file).ToLowerInvariant())
                {
                    case ".txt": case ".bytes": case ".json": case ".csv": asset = new TextAsset { text = File.ReadAllText(file) }; break;
                    case ".mat": asset = new Material(name); break;
                    case ".png": case ".jpg": case ".tga": case ".psd": asset = new Texture2D(); break;
                    case ".wav": case ".ogg": case ".mp3": asset = new AudioClip(); break;
                    case ".prefab": asset = GameObject.Asset(name); break;
                    case ".controller":
                        List<string> messages = new List<string>();
                        foreach (string line in File.ReadAllLines(file)) if (line.Trim().Length > 0 && !line.StartsWith("#")) messages.Add(line.Trim());
                        asset = new RuntimeAnimatorController { endMessages = messages.ToArray() };
                        break;
                    default: continue;
                }
                asset.name = name;
                loaded[path] = asset;
                return asset;
            }
            return null;
        }
        /// <summary>
        /// This stub loads the first file of that name and then casts it, so a name shared by two
        /// types can give null. Unity's typed load looks for an asset of type T.
        /// </summary>
        public static T Load<T>(string path) where T : Object { return Load(path) as T; }
        public static Object Load(string path, Type type) { Object o = Load(path); return type.IsInstanceOfType(o) ? o : null; }
    }


    /// <summary>Plays nothing: each clip that it plays is recorded for the player's screen.</summary>
    public class AudioSource : Behaviour
    {
        /// <summary>The names of the clips played since the player last read them.</summary>
        public static readonly List<string> Played = new List<string>();
        public AudioClip clip;
        public float volume = 1, pitch = 1;
        public bool loop, mute, playOnAwake;
        public bool isPlaying { get; private set; }
        /// <summary>
        /// isPlaying only goes false through Stop. In Unity a clip that is not looping stops, and
        /// isPlaying turns false, when it reaches its end.
        /// </summary>
        public void Play() { if (clip != null) { Played.Add(clip.name); isPlaying = true; } }
        /// <summary>
        /// The delay is ignored here. Unity waits that many samples before playing.
        /// </summary>
        public void Play(ulong delay) { Play(); }
        public void PlayDelayed(float delay) { if (delay <= 0) Play(); else Engine.After(delay, Play); }
        public void PlayOneShot(AudioClip c) { if (c != null) Played.Add(c.name); }
        public void PlayOneShot(AudioClip c, float volumeScale) { PlayOneShot(c); }
        public void Stop() { isPlaying = false; }
    }

    /// <summary>Runs the placeholder controller: while it runs (speed above 0), each clip that starts ends at
    /// once, and the controller's end message goes to the animator's object.</summary>
    public class Animator : Behaviour
    {
        RuntimeAnimatorController controller;
        readonly Dictionary<string, object> parameters = new Dictionary<string, object>();
        float animSpeed = 1;
        bool clipPending;

        public RuntimeAnimatorController runtimeAnimatorController
        {
            get { return controller; }
            set { controller = value; StartClip(); }
        }
        public float speed
        {
            get { return animSpeed; }
            set { animSpeed = value; if (value > 0) Flush(); }
        }

        public void SetInteger(string name, int value) { SetParameter(name, value); }
        public void SetFloat(string name, float value) { SetParameter(name, value); }
        public void Play(string state) { StartClip(); }
        public void Play(string state, int layer) { StartClip(); }

        void SetParameter(string name, object value)
        {
            object old;
            if (parameters.TryGetValue(name, out old) && Equals(old, value)) return;
            parameters[name] = value;
            StartClip();
        }

        void StartClip() { if (controller != null) { clipPending = true; Flush(); } }

        void Flush()
        {
            if (!clipPending || animSpeed <= 0 || controller == null) return;
            Engine.After(Engine.FrameTime, () =>
            {
                if (!clipPending || animSpeed <= 0 || controller == null || !this || !enabled || !gameObject.activeInHierarchy) return;
                clipPending = false;
                foreach (string message in controller.endMessages) gameObject.SendMessage(message);
            });
        }
    }

    public class Animation : Behaviour
    {
        readonly Dictionary<string, AnimationClip> clips = new Dictionary<string, AnimationClip>();
        public AnimationClip clip;
        public bool isPlaying { get; private set; }
        public AnimationClip GetClip(string name)
        {
            AnimationClip c;
            if (!clips.TryGetValue(name, out c)) clips[name] = c = new AnimationClip { name = name };
            return c;
        }
        public bool Play() { isPlaying = clip != null; return isPlaying; }
        public bool Play(string name) { clip = GetClip(name); return Play(); }
        public void Stop() { isPlaying = false; }
        public void Stop(string name) { isPlaying = false; }
    }
}
