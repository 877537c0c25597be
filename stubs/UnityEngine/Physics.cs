// Stand-in for the Unity engine (UnityEngine): colliders and ray casts. There is no geometry here: a ray
// cast of the player's touch returns the body part that the player touched.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Collider : Component
    {
        public bool enabled = true;
    }
    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = Vector3.one;
    }
    public class MeshCollider : Collider { }

    public struct RaycastHit
    {
        public Collider collider { get; internal set; }
        public Transform transform { get { return collider != null ? collider.transform : null; } }
        public Vector3 point { get; internal set; }
        public Vector3 normal { get; internal set; }
        public float distance { get; internal set; }
    }

    public static class Physics
    {
        public const int DefaultRaycastLayers = -5;
        /// <summary>What the current touch is on (set by the player for the frames of a tap).</summary>
        public static GameObject touched;

        public static RaycastHit[] RaycastAll(Ray ray) { return RaycastAll(ray, Mathf.Infinity, DefaultRaycastLayers); }
        public static RaycastHit[] RaycastAll(Ray ray, float distance) { return RaycastAll(ray, distance, DefaultRaycastLayers); }
        public static RaycastHit[] RaycastAll(Ray ray, float distance, int layerMask)
        {
            List<RaycastHit> hits = new List<RaycastHit>();
            if (touched && touched.activeInHierarchy)
            {
                Collider c = touched.GetComponent<Collider>();
                if (c.enabled)
                    hits.Add(new RaycastHit { collider = c, point = touched.transform.position, normal = -ray.direction, distance = Vector3.Distance(ray.origin, touched.transform.position) });
            }
            return hits.ToArray();
        }
        public static bool Raycast(Ray ray, out RaycastHit hit) { return Raycast(ray, out hit, Mathf.Infinity, DefaultRaycastLayers); }
        public static bool Raycast(Ray ray, out RaycastHit hit, float distance) { return Raycast(ray, out hit, distance, DefaultRaycastLayers); }
        public static bool Raycast(Ray ray, out RaycastHit hit, float distance, int layerMask)
        {
            RaycastHit[] hits = RaycastAll(ray, distance, layerMask);
            hit = hits.Length > 0 ? hits[0] : new RaycastHit();
            return hits.Length > 0;
        }
    }

    public struct LayerMask
    {
        public int value;
        public static int NameToLayer(string name) { return name == "Default" ? 0 : -1; } // no user layers are defined here
        public static implicit operator int(LayerMask m) { return m.value; }
    }
}
