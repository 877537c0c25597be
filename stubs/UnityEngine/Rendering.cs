// Stand-in for the Unity engine (UnityEngine): cameras, renderers, materials and textures. Nothing is
// drawn; cameras use one plain fixed projection for their point conversions.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Shader : Object
    {
        /// <summary>
        /// Every name gives a new Shader here, unlike Unity, where Find returns null for a shader
        /// it cannot find.
        /// </summary>
        public static Shader Find(string name) { return new Shader { name = name }; }
    }

    public class Texture : Object
    {
        public int width = 256, height = 256;
    }
    public class Texture2D : Texture
    {
        public Texture2D() { }
        public Texture2D(int width, int height) { this.width = width; this.height = height; }
    }

    public class Material : Object
    {
        readonly Dictionary<string, Texture> textures = new Dictionary<string, Texture>();
        public Color color = Color.white;
        public Shader shader;
        public Material(Shader shader) { this.shader = shader; name = shader != null ? shader.name : ""; }
        public Material(Material source) { name = source.name; color = source.color; shader = source.shader; foreach (var kv in source.textures) textures[kv.Key] = kv.Value; }
        internal Material(string name) { this.name = name; }
        public Texture mainTexture { get { return GetTexture("_MainTex"); } set { SetTexture("_MainTex", value); } }
        public Texture GetTexture(string property) { Texture t; return textures.TryGetValue(property, out t) ? t : null; }
        public void SetTexture(string property, Texture t) { textures[property] = t; }
        /// <summary>
        /// The value is dropped here, unlike Unity, which sets the named float property on the
        /// material.
        /// </summary>
        public void SetFloat(string property, float f) { }
    }

    public class Renderer : Component
    {
        Material[] mats = new Material[1];
        public bool enabled = true;
        /// <summary>
        /// The getter returns the array entry itself, unlike Unity, where reading material gives
        /// the renderer its own copy of the material.
        /// </summary>
        public Material material { get { return mats[0]; } set { mats[0] = value; } }
        public Material[] materials { get { return mats; } set { mats = value; } }
    }
    public class MeshRenderer : Renderer { }

    public class LineRenderer : Renderer
    {
        readonly List<Vector3> points = new List<Vector3>();
        public void SetVertexCount(int count) { while (points.Count < count) points.Add(Vector3.zero); while (points.Count > count) points.RemoveAt(points.Count - 1); }
        public void SetPosition(int index, Vector3 p) { if (index >= points.Count) SetVertexCount(index + 1); points[index] = p; }
        /// <summary>
        /// The colors are dropped here, unlike Unity, which sets the line's start and end colors.
        /// </summary>
        public void SetColors(Color start, Color end) { }
        /// <summary>The points of the line (for the player's screen).</summary>
        public Vector3[] Points { get { return points.ToArray(); } }
    }


    public class Camera : Behaviour
    {
        public float fieldOfView = 60;
        public bool orthographic;
        public float orthographicSize = 1;
        public float depth;
        public Color backgroundColor = Color.black;
        public Rect rect = new Rect(0, 0, 1, 1);

        /// <summary>The first enabled camera tagged MainCamera in the scene.</summary>
        public static Camera main
        {
            get
            {
                foreach (GameObject go in Engine.AllObjects())
                    if (go.tag == "MainCamera" && go.activeInHierarchy)
                    {
                        Camera c = (Camera)go.FindComponent(typeof(Camera));
                        if (c != null && c.enabled) return c;
                    }
                return null;
            }
        }
        /// <summary>
        /// This is the main camera here, unlike Unity, where current is the camera that is
        /// rendering at that moment.
        /// </summary>
        public static Camera current { get { return main; } }
        public static Camera[] allCameras
        {
            get
            {
                List<Camera> all = new List<Camera>();
                foreach (GameObject go in Engine.AllObjects())
                    if (go.activeInHierarchy) { Camera c = (Camera)go.FindComponent(typeof(Camera)); if (c != null && c.enabled) all.Add(c); }
                return all.ToArray();
            }
        }

        float Focal { get { return Screen.height / 2f / Mathf.Sin(fieldOfView * Mathf.Deg2Rad / 2) * Mathf.Cos(fieldOfView * Mathf.Deg2Rad / 2); } }

        public Vector3 WorldToScreenPoint(Vector3 p)
        {
            Vector3 l = transform.InverseTransformPoint(p);
            if (orthographic) return new Vector3(Screen.width / 2f + l.x / orthographicSize * Screen.height / 2f, Screen.height / 2f + l.y / orthographicSize * Screen.height / 2f, l.z);
            float z = Mathf.Abs(l.z) < 1e-4f ? 1e-4f : l.z;
            return new Vector3(Screen.width / 2f + l.x / z * Focal, Screen.height / 2f + l.y / z * Focal, l.z);
        }
        public Vector3 ScreenToWorldPoint(Vector3 s)
        {
            float x = s.x - Screen.width / 2f, y = s.y - Screen.height / 2f;
            if (orthographic) return transform.TransformPoint(new Vector3(x / (Screen.height / 2f) * orthographicSize, y / (Screen.height / 2f) * orthographicSize, s.z));
            return transform.TransformPoint(new Vector3(x / Focal * s.z, y / Focal * s.z, s.z));
        }
        public Vector3 WorldToViewportPoint(Vector3 p) { Vector3 s = WorldToScreenPoint(p); return new Vector3(s.x / Screen.width, s.y / Screen.height, s.z); }
        public Vector3 ViewportToWorldPoint(Vector3 v) { return ScreenToWorldPoint(new Vector3(v.x * Screen.width, v.y * Screen.height, v.z)); }
        public Vector3 ScreenToViewportPoint(Vector3 s) { return new Vector3(s.x / Screen.width, s.y / Screen.height, s.z); }
        public Vector3 ViewportToScreenPoint(Vector3 v) { return new Vector3(v.x * Screen.width, v.y * Screen.height, v.z); }
        public Ray ScreenPointToRay(Vector3 s)
        {
            Vector3 far = ScreenToWorldPoint(new Vector3(s.x, s.y, 1));
            // The ray always starts at the camera's position here, unlike Unity, which starts it
            // on the near plane and makes orthographic rays parallel to the camera's forward
            // direction.
            return new Ray(transform.position, far - transform.position);
        }
    }
}
