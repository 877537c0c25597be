// Stand-in for the Unity engine (UnityEngine): Object with Unity's null test of a destroyed object.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Object
    {
        bool destroyed;
        string objectName;

        public virtual string name { get { return objectName; } set { objectName = value; } }
        internal bool IsDestroyed { get { return destroyed; } }

        public static implicit operator bool(Object o) { return !ReferenceEquals(o, null) && !o.destroyed; }
        public static bool operator ==(Object a, Object b)
        {
            bool an = ReferenceEquals(a, null) || a.destroyed, bn = ReferenceEquals(b, null) || b.destroyed;
            if (an || bn) return an && bn;
            return ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public override bool Equals(object o) { return o is Object && this == (Object)o; }
        public override int GetHashCode() { return base.GetHashCode(); }
        public override string ToString() { return name + " (" + GetType().Name + ")"; }

        internal virtual void DestroyNow() { destroyed = true; }

        public static void Destroy(Object obj) { Destroy(obj, 0); }
        public static void Destroy(Object obj, float t)
        {
            if (!obj) return;
            // Unity destroys the object at the end of the current frame; this stub destroys it at
            // once when the delay is zero or less.
            if (t <= 0) obj.DestroyNow();
            else Engine.After(t, () => { if (obj) obj.DestroyNow(); });
        }

        public static void DontDestroyOnLoad(Object obj)
        {
            GameObject go = obj as GameObject ?? (obj is Component ? ((Component)obj).gameObject : null);
            if (go) go.transform.root.gameObject.keepOnLoad = true;
        }

        public static Object Instantiate(Object original)
        {
            GameObject go = original as GameObject;
            if (go) return go.Clone(null);
            // Unity's Instantiate of a component copies its whole game object and returns the
            // copy's component; here only the object itself is shallow-copied.
            Object copy = (Object)original.MemberwiseClone();
            return copy;
        }
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            Object o = Instantiate(original);
            GameObject go = o as GameObject;
            if (go) { go.transform.position = position; go.transform.rotation = rotation; }
            return o;
        }
        public static T Instantiate<T>(T original) where T : Object { return (T)Instantiate((Object)original); }

        public static T FindObjectOfType<T>() where T : Object { return (T)FindObjectOfType(typeof(T)); }
        public static Object FindObjectOfType(Type type)
        {
            foreach (GameObject go in Engine.AllObjects())
                foreach (Component c in go.components)
                    if (type.IsInstanceOfType(c) && go.activeInHierarchy) return c;
            return null;
        }
        public static T[] FindObjectsOfType<T>() where T : Object
        {
            List<T> found = new List<T>();
            foreach (GameObject go in Engine.AllObjects())
                foreach (Component c in go.components)
                    if (c is T && go.activeInHierarchy) found.Add((T)(Object)c);
            return found.ToArray();
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute { }
}
