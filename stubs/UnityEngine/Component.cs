// Stand-in for the Unity engine (UnityEngine): Component, Behaviour, MonoBehaviour.
using System;
using System.Collections;
using System.Reflection;

namespace UnityEngine
{
    public class Component : Object
    {
        GameObject owner;
        internal bool awoken;

        internal void Bind(GameObject go) { owner = go; }
        internal void MarkDestroyed() { base.DestroyNow(); }
        internal override void DestroyNow()
        {
            if (this is Transform) { owner.DestroyNow(); return; }
            Engine.Destroyed(this);
            owner.components.Remove(this);
            base.DestroyNow();
        }

        /// <summary>Copies the fields of this component to another of its type (Instantiate).</summary>
        internal void CopyTo(Component other)
        {
            // Every field is copied, private and non-serialized ones included. Unity's Instantiate
            // copies only serialized data and leaves the other fields at their defaults.
            for (Type t = GetType(); t != typeof(Component) && t != null; t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    f.SetValue(other, f.GetValue(this));
        }

        public GameObject gameObject { get { return owner; } }
        public Transform transform { get { return owner.transform; } }
        public override string name { get { return owner.name; } set { owner.name = value; } }
        public string tag { get { return owner.tag; } set { owner.tag = value; } }

        public Renderer renderer { get { return owner.renderer; } }
        public Camera camera { get { return owner.camera; } }
        public Collider collider { get { return owner.collider; } }
        public AudioSource audio { get { return owner.audio; } }
        public Animation animation { get { return owner.animation; } }

        public T GetComponent<T>() { return owner.GetComponent<T>(); }
        public Component GetComponent(Type type) { return owner.GetComponent(type); }
        public Component GetComponent(string type) { return owner.GetComponent(type); }
        public T GetComponentInChildren<T>() where T : Component { return owner.GetComponentInChildren<T>(); }
        public T[] GetComponentsInChildren<T>() where T : Component { return owner.GetComponentsInChildren<T>(); }
        public T[] GetComponentsInChildren<T>(bool includeInactive) where T : Component { return owner.GetComponentsInChildren<T>(includeInactive); }
        public T[] GetComponents<T>() where T : Component { return owner.GetComponents<T>(); }
        public void SendMessage(string methodName) { owner.SendMessage(methodName); }
        public void SendMessage(string methodName, object value) { owner.SendMessage(methodName, value); }
        public void SendMessage(string methodName, object value, SendMessageOptions options) { owner.SendMessage(methodName, value, options); }
        public void SendMessage(string methodName, SendMessageOptions options) { owner.SendMessage(methodName, options); }
        public void BroadcastMessage(string methodName) { owner.BroadcastMessage(methodName); }
        /// <summary>
        /// This is a plain string comparison, so an undefined tag simply gives false. Unity logs an
        /// error for a tag that is not defined.
        /// </summary>
        public bool CompareTag(string t) { return owner.tag == t; }
    }

    public class Behaviour : Component
    {
        bool enabledFlag = true;
        public bool enabled
        {
            get { return enabledFlag; }
            set
            {
                if (enabledFlag == value) return;
                enabledFlag = value;
                if (awoken && gameObject.activeInHierarchy) Engine.Call(this, value ? "OnEnable" : "OnDisable", false, null);
            }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;

        public Coroutine StartCoroutine(IEnumerator routine) { return Engine.StartCoroutine(this, routine); }
        public Coroutine StartCoroutine(string methodName) { return StartCoroutine(methodName, null); }
        public Coroutine StartCoroutine(string methodName, object value)
        {
            MethodInfo m = Engine.FindMethod(GetType(), methodName, value != null);
            if (m == null) { Debug.LogError("Coroutine '" + methodName + "' couldn't be started!"); return null; }
            IEnumerator e = (IEnumerator)m.Invoke(this, value != null ? new object[] { value } : null);
            Coroutine c = Engine.StartCoroutine(this, e);
            if (c != null) c.methodName = methodName;
            return c;
        }
        public void StopCoroutine(string methodName) { Engine.StopCoroutines(this, c => c.methodName == methodName); }
        public void StopCoroutine(IEnumerator routine) { Engine.StopCoroutines(this, c => c.Holds(routine)); }
        public void StopCoroutine(Coroutine routine) { Engine.StopCoroutines(this, c => c == routine); }
        public void StopAllCoroutines() { Engine.StopCoroutines(this, c => true); }

        public void Invoke(string methodName, float time) { Engine.Invoke(this, methodName, time, -1); }
        public void CancelInvoke() { Engine.CancelInvoke(this, null); }
        public void CancelInvoke(string methodName) { Engine.CancelInvoke(this, methodName); }
        public bool IsInvoking(string methodName) { return Engine.IsInvoking(this, methodName); }

        public static void print(object message) { Debug.Log(message); }
    }
}
