/*
 * Stand-in for UnityEngine's scene objects: Object, GameObject, Component, Transform, Behaviour,
 * MonoBehaviour and Collider. Messages reach scripts by reflection, as in Unity; the frame loop that
 * drives them is in Engine.cs.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine {
    public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

    /// <summary>
    /// Unlike Unity, == is not overridden here, so an object that has been destroyed still compares
    /// unequal to null.
    /// </summary>
    public class Object {
        public virtual string name { get; set; }
        internal bool destroyed;

        /// <summary>
        /// Only a GameObject can be cloned in this stub, because a component fails the cast; Unity
        /// also accepts a component, clones its object and returns the copy of that component.
        /// </summary>
        public static Object Instantiate(Object original) { return Engine.Clone((GameObject)original, null); }
        /// <summary>Takes effect at the end of the frame.</summary>
        public static void Destroy(Object obj) { if (obj != null) Engine.destroying.Add(obj); }
        internal Object Copy() { return (Object)MemberwiseClone(); }
        public override string ToString() { return name + " (" + GetType().Name + ")"; }
    }

    public sealed class GameObject : Object {
        internal readonly List<Component> components = new List<Component>();
        readonly Transform own_transform;
        bool active = true;
        public int layer;

        public GameObject(string name) {
            this.name = name;
            own_transform = new Transform { gameObject = this };
            Engine.objects.Add(this);
        }
        public GameObject() : this("New Game Object") { }

        public Transform transform { get { return own_transform; } }
        public GameObject gameObject { get { return this; } }
        public bool activeSelf { get { return active; } }
        public bool activeInHierarchy { get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }
        public void SetActive(bool value) { active = value; }
        public Collider collider { get { return GetComponent<Collider>(); } }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
        public Component AddComponent(Type type) {
            Component c = (Component)Activator.CreateInstance(type);
            c.gameObject = this;
            components.Add(c);
            Engine.Awake(c);
            return c;
        }
        public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }
        public Component GetComponent(Type type) { return components.Find(c => type.IsInstanceOfType(c)); }

        /// <summary>Only active objects are found.</summary>
        public static GameObject Find(string name) { return Engine.objects.Find(g => g.name == name && g.activeInHierarchy); }

        public void SendMessage(string methodName) { send(methodName, new object[0], SendMessageOptions.RequireReceiver); }
        public void SendMessage(string methodName, object value) { send(methodName, new[] { value }, SendMessageOptions.RequireReceiver); }
        public void SendMessage(string methodName, object value, SendMessageOptions options) { send(methodName, new[] { value }, options); }

        /// <summary>Calls the method of that name, public or not, on every script of this object.</summary>
        void send(string methodName, object[] args, SendMessageOptions options) {
            bool received = false;
            foreach (Component c in components.ToArray()) {
                if (c is MonoBehaviour) received |= Engine.Call(c, methodName, args);
            }
            if (!received && options == SendMessageOptions.RequireReceiver) Debug.Log("SendMessage " + methodName + " has no receiver!");
        }
    }

    public class Component : Object {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }
        public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
        public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
        public Component GetComponent(Type type) { return gameObject.GetComponent(type); }
        public void SendMessage(string methodName) { gameObject.SendMessage(methodName); }
        public void SendMessage(string methodName, object value) { gameObject.SendMessage(methodName, value); }
        public void SendMessage(string methodName, object value, SendMessageOptions options) { gameObject.SendMessage(methodName, value, options); }
    }

    public class Transform : Component, IEnumerable {
        Transform parent_transform;
        internal readonly List<Transform> children = new List<Transform>();
        public Vector3 localPosition { get; set; }
        public Vector3 localScale { get; set; } = Vector3.one;
        public Quaternion localRotation { get; set; } = Quaternion.identity;

        /// <summary>Keeps the local position, scale and rotation.</summary>
        public Transform parent {
            get { return parent_transform; }
            // Unity's parent setter keeps the world position by changing the local values; here
            // nothing is recomputed, so a child moves with its new parent.
            set {
                if (parent_transform != null) parent_transform.children.Remove(this);
                parent_transform = value;
                if (value != null) value.children.Add(this);
            }
        }

        /// <summary>A child's name, or a path of names such as "a/b".</summary>
        public Transform Find(string path) {
            Transform t = this;
            foreach (string part in path.Split('/')) {
                t = t.children.Find(c => c.name == part);
                if (t == null) return null;
            }
            return t;
        }

        public Vector3 TransformPoint(Vector3 p) {
            float angle = localRotation.eulerAngles.z * Mathf.PI / 180, sx = p.x * localScale.x, sy = p.y * localScale.y;
            Vector3 q = new Vector3(sx * Mathf.Cos(angle) - sy * Mathf.Sin(angle), sx * Mathf.Sin(angle) + sy * Mathf.Cos(angle), p.z * localScale.z) + localPosition;
            return parent == null ? q : parent.TransformPoint(q);
        }

        public Vector3 InverseTransformPoint(Vector3 p) {
            Vector3 q = (parent == null ? p : parent.InverseTransformPoint(p)) - localPosition;
            float angle = -localRotation.eulerAngles.z * Mathf.PI / 180;
            return new Vector3((q.x * Mathf.Cos(angle) - q.y * Mathf.Sin(angle)) / localScale.x, (q.x * Mathf.Sin(angle) + q.y * Mathf.Cos(angle)) / localScale.y, q.z / localScale.z);
        }

        public IEnumerator GetEnumerator() { return children.ToArray().GetEnumerator(); }
    }

    public class Behaviour : Component {
        /// <summary>
        /// This is a plain flag in the stub; setting it sends no OnEnable or OnDisable, unlike
        /// Unity.
        /// </summary>
        public bool enabled { get; set; } = true;
    }

    public class MonoBehaviour : Behaviour {
        internal bool started;
        /// <summary>Calls the named method of this script after the delay, in seconds.</summary>
        public void Invoke(string methodName, float time) { Engine.invokes.Add(new Engine.Invocation { target = this, method = methodName, time = Time.time + time }); }
    }

    public class Collider : Component {
        public bool enabled { get; set; } = true;
    }

    public class BoxCollider : Collider { }
}
