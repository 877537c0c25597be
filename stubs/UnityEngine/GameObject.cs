// Stand-in for the Unity engine (UnityEngine): GameObject. Find and GetComponent make a blank object or
// component where the scene (not here) would have held it.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool activeSelfFlag = true;
        internal bool keepOnLoad;
        Transform trans;

        public string tag = "Untagged";
        public int layer;

        public GameObject() : this("New Game Object") { }
        public GameObject(string name) : this(name, null) { }
        internal GameObject(string name, Transform parent)
        {
            this.name = name;
            trans = new Transform();
            trans.Bind(this);
            components.Add(trans);
            if (parent != null) trans.AttachTo(parent);
            else Engine.roots.Add(trans);
        }

        public Transform transform { get { return trans; } }
        public GameObject gameObject { get { return this; } }
        public bool activeSelf { get { return activeSelfFlag; } }
        public bool activeInHierarchy { get { return activeSelfFlag && !IsDestroyed && (trans.parent == null || trans.parent.gameObject.activeInHierarchy); } }
        public bool active { get { return activeInHierarchy; } set { SetActive(value); } }

        public Renderer renderer { get { return GetComponent<Renderer>(); } }
        public Camera camera { get { return GetComponent<Camera>(); } }
        public Collider collider { get { return GetComponent<Collider>(); } }
        public AudioSource audio { get { return GetComponent<AudioSource>(); } }
        public Animation animation { get { return GetComponent<Animation>(); } }

        public void SetActive(bool value)
        {
            if (activeSelfFlag == value) return;
            bool was = activeInHierarchy;
            activeSelfFlag = value;
            bool now = activeInHierarchy;
            if (!was && now) Engine.Activated(this);
            else if (was && !now) Engine.Deactivated(this);
        }

        public bool CompareTag(string t) { return tag == t; }

        // ---- components ----
        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
        public Component AddComponent(Type type)
        {
            // Unity cannot add the abstract Renderer or Collider; this stub adds a MeshRenderer or
            // a BoxCollider in their place.
            if (type == typeof(Renderer)) type = typeof(MeshRenderer);
            if (type == typeof(Collider)) type = typeof(BoxCollider);
            Component c = (Component)Activator.CreateInstance(type, true);
            c.Bind(this);
            components.Add(c);
            Engine.Added(c);
            return c;
        }
        public Component AddComponent(string className)
        {
            foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
            {
                Type t = a.GetType(className);
                if (t != null && typeof(Component).IsAssignableFrom(t)) return AddComponent(t);
            }
            return null;
        }

        internal Component FindComponent(Type type)
        {
            foreach (Component c in components) if (type.IsInstanceOfType(c) && !c.IsDestroyed) return c;
            return null;
        }

        /// <summary>The component of that type; where the scene would have held it, a blank one.</summary>
        public Component GetComponent(Type type)
        {
            Component c = FindComponent(type);
            // Unlike Unity, whose GetComponent gives null when the object has no such component,
            // this stub adds a blank one for any concrete component type, and for Renderer or
            // Collider.
            if (c == null && !type.IsInterface && (!type.IsAbstract || type == typeof(Renderer) || type == typeof(Collider)) && typeof(Component).IsAssignableFrom(type))
                c = AddComponent(type);
            return c;
        }
        public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }
        public Component GetComponent(string type)
        {
            foreach (Component c in components) if (c.GetType().Name == type) return c;
            return null;
        }
        public T GetComponentInChildren<T>() where T : Component
        {
            foreach (T c in GetComponentsInChildren<T>(false)) return c;
            return null;
        }
        public T[] GetComponentsInChildren<T>() where T : Component { return GetComponentsInChildren<T>(false); }
        public T[] GetComponentsInChildren<T>(bool includeInactive) where T : Component
        {
            List<T> found = new List<T>();
            Collect(this, includeInactive, found);
            return found.ToArray();
        }
        static void Collect<T>(GameObject go, bool inactive, List<T> found) where T : Component
        {
            if (!inactive && !go.activeInHierarchy) return;
            foreach (Component c in go.components) if (c is T) found.Add((T)c);
            foreach (Transform t in go.transform.children.ToArray()) Collect(t.gameObject, inactive, found);
        }
        public T[] GetComponents<T>() where T : Component
        {
            List<T> found = new List<T>();
            foreach (Component c in components) if (c is T) found.Add((T)c);
            return found.ToArray();
        }

        // ---- messages ----
        public void SendMessage(string methodName) { SendMessage(methodName, null, SendMessageOptions.RequireReceiver, false); }
        public void SendMessage(string methodName, object value) { SendMessage(methodName, value, SendMessageOptions.RequireReceiver, true); }
        public void SendMessage(string methodName, SendMessageOptions options) { SendMessage(methodName, null, options, false); }
        public void SendMessage(string methodName, object value, SendMessageOptions options) { SendMessage(methodName, value, options, true); }
        /// <summary>
        /// The options are ignored here, so no error comes when no component receives the message,
        /// unlike Unity with RequireReceiver.
        /// </summary>
        void SendMessage(string methodName, object value, SendMessageOptions options, bool hasValue)
        {
            foreach (Component c in components.ToArray())
            {
                if (!(c is MonoBehaviour)) continue;
                Engine.Call(c, methodName, hasValue, value);
            }
        }
        public void BroadcastMessage(string methodName, SendMessageOptions options = SendMessageOptions.RequireReceiver)
        {
            if (!activeInHierarchy) return;
            SendMessage(methodName, options);
            foreach (Transform t in transform.children.ToArray()) t.gameObject.BroadcastMessage(methodName, options);
        }

        // ---- lookup ----
        /// <summary>The object of that path: its first name anywhere (a leading '/' means at the root), the
        /// rest below it; where the scene would have held it, a blank one.</summary>
        public static GameObject Find(string path)
        {
            bool rooted = path.StartsWith("/");
            string[] parts = path.TrimStart('/').Split('/');
            Transform first = null;
            foreach (Transform r in Engine.roots.ToArray())
            {
                first = rooted ? (r.name == parts[0] ? r : null) : Engine.FindDeep(r, parts[0]);
                if (first != null) break;
            }
            // Unity's Find gives null for a path it cannot resolve; this stub makes a new root
            // object named by the first part instead.
            if (first == null) first = new GameObject(parts[0]).transform;
            if (parts.Length == 1) return first.gameObject;
            return first.Find(string.Join("/", parts, 1, parts.Length - 1)).gameObject;
        }
        public static GameObject FindWithTag(string tag)
        {
            foreach (GameObject go in Engine.AllObjects()) if (go.tag == tag && go.activeInHierarchy) return go;
            return null;
        }

        internal override void DestroyNow()
        {
            if (IsDestroyed) return;
            bool was = activeInHierarchy;
            if (was) Engine.Deactivated(this);
            foreach (Transform t in trans.children.ToArray()) t.gameObject.DestroyNow();
            foreach (Component c in components.ToArray()) Engine.Destroyed(c);
            if (trans.parent != null) trans.parent.children.Remove(trans);
            Engine.roots.Remove(trans);
            foreach (Component c in components) c.MarkDestroyed();
            base.DestroyNow();
        }

        /// <summary>An asset (a prefab from Resources): not part of the scene.</summary>
        internal static GameObject Asset(string name)
        {
            GameObject go = new GameObject(name);
            Engine.roots.Remove(go.transform);
            return go;
        }

        internal GameObject Clone(Transform parent)
        {
            GameObject copy = new GameObject(name, parent);
            copy.activeSelfFlag = false;
            copy.tag = tag;
            copy.transform.localPosition = trans.localPosition;
            copy.transform.localRotation = trans.localRotation;
            copy.transform.localScale = trans.localScale;
            foreach (Transform t in trans.children.ToArray()) t.gameObject.Clone(copy.transform);
            foreach (Component c in components)
            {
                if (c is Transform) continue;
                Component cc = copy.AddComponent(c.GetType());
                c.CopyTo(cc);
            }
            copy.SetActive(activeSelfFlag);
            return copy;
        }
    }

    public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }
}
