// Stand-in for the Unity engine's object model (namespace UnityEngine), not the engine: Object,
// GameObject, Component, Behaviour, MonoBehaviour and Transform, with only what the game's scripts
// and the other stand-ins call. Host.cs plays the frames and sends the messages.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;
        string mName = "";

        public virtual string name { get { return mName; } set { mName = value; } }

        public static implicit operator bool(Object o) { return !ReferenceEquals(o, null) && !o.destroyed; }

        public static bool operator ==(Object a, Object b)
        {
            if (!a || !b) return !a && !b;
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public override bool Equals(object other) { return ReferenceEquals(this, other); }
        public override int GetHashCode() { return base.GetHashCode(); }

        public static Object Instantiate(Object original)
        {
            Transform t = Host.Owner(original).transform;
            return Instantiate(original, t.position, t.rotation);
        }

        /// <summary>Copies the object with its children at that place; the copy then wakes.</summary>
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            GameObject source = Host.Owner(original);
            Dictionary<object, object> map = new Dictionary<object, object>();
            GameObject copy = Host.Clone(source, null, map);
            copy.name = source.name + "(Clone)";
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            Host.Activated(copy, false);
            return (Object)map[original];
        }

        /// <summary>Removes the object at the end of the frame.</summary>
        public static void Destroy(Object obj)
        {
            if (obj) Host.pending.Add(obj);
        }

        public static void DontDestroyOnLoad(Object target)
        {
            // Marks the root of the target's hierarchy even for a child, where Unity only keeps
            // root objects and warns for others.
            Host.Owner(target).transform.root.gameObject.persistent = true;
        }

        public static T[] FindObjectsOfType<T>() where T : Object
        {
            return Host.Live().SelectMany(g => g.components).OfType<T>().ToArray();
        }

        public static T FindObjectOfType<T>() where T : Object { return FindObjectsOfType<T>().FirstOrDefault(); }

        public static Object FindObjectOfType(Type type)
        {
            return Host.Live().SelectMany(g => g.components).FirstOrDefault(c => type.IsInstanceOfType(c));
        }
    }

    public sealed class GameObject : Object
    {
        internal List<Component> components = new List<Component>();
        internal bool active = true;
        internal bool persistent;
        internal bool asset;
        /// <summary>
        /// Any string is accepted, where Unity throws when a tag is not defined in its tag list.
        /// </summary>
        public string tag = "Untagged";

        public GameObject() : this("New Game Object")
        {
        }

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform();
            transform.Attach(this);
            components.Add(transform);
            Host.objects.Add(this);
        }

        public Transform transform { get; private set; }
        public GameObject gameObject { get { return this; } }
        public bool activeSelf { get { return active; } }

        public bool activeInHierarchy
        {
            get { return active && (transform.parent != null ? transform.parent.gameObject.activeInHierarchy : !asset && !destroyed); }
        }

        public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
        public Rigidbody2D rigidbody2D { get { return GetComponent<Rigidbody2D>(); } }

        public void SetActive(bool value)
        {
            if (active == value) return;
            bool before = activeInHierarchy;
            active = value;
            if (before != activeInHierarchy) Host.Activated(this, before);
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

        public Component AddComponent(Type type)
        {
            foreach (RequireComponent need in type.GetCustomAttributes(typeof(RequireComponent), true))
            {
                if (!components.Any(c => need.type.IsInstanceOfType(c))) AddComponent(need.type);
            }
            Component component = (Component)Activator.CreateInstance(type);
            component.Attach(this);
            components.Add(component);
            if (activeInHierarchy) Host.Enable(component);
            return component;
        }

        public T GetComponent<T>() where T : Component { return components.OfType<T>().FirstOrDefault(); }
        public T[] GetComponents<T>() where T : Component { return components.OfType<T>().ToArray(); }

        public T GetComponentInChildren<T>() where T : Component
        {
            return Host.Tree(this).Where(g => g.activeInHierarchy).SelectMany(g => g.components).OfType<T>().FirstOrDefault();
        }

        /// <summary>Calls the method of that name on every script of this active object.</summary>
        public void SendMessage(string methodName, object value = null)
        {
            if (!activeInHierarchy) return;
            foreach (Component c in components.ToArray())
            {
                Host.Invoke(c, methodName, value);
            }
        }

        /// <summary>
        /// The whole name is compared, so a path with '/' never matches here, unlike Unity, which
        /// follows it down the hierarchy.
        /// </summary>
        public static GameObject Find(string name) { return Host.Live().FirstOrDefault(g => g.name == name); }
        public static GameObject FindGameObjectWithTag(string tag) { return Host.Live().FirstOrDefault(g => g.tag == tag); }
        public static GameObject[] FindGameObjectsWithTag(string tag) { return Host.Live().Where(g => g.tag == tag).ToArray(); }
    }

    public class Component : Object
    {
        GameObject owner;

        internal void Attach(GameObject go) { owner = go; }

        public GameObject gameObject { get { return owner; } }
        public Transform transform { get { return owner.transform; } }
        public string tag { get { return owner.tag; } set { owner.tag = value; } }
        public override string name { get { return owner.name; } set { owner.name = value; } }

        public Renderer renderer { get { return GetComponent<Renderer>(); } }
        public Collider collider { get { return GetComponent<Collider>(); } }
        public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
        public Rigidbody2D rigidbody2D { get { return GetComponent<Rigidbody2D>(); } }
        public Animation animation { get { return GetComponent<Animation>(); } }
        public AudioSource audio { get { return GetComponent<AudioSource>(); } }
        public Camera camera { get { return GetComponent<Camera>(); } }

        public T GetComponent<T>() where T : Component { return owner.GetComponent<T>(); }
        public T[] GetComponents<T>() where T : Component { return owner.GetComponents<T>(); }
        public T GetComponentInChildren<T>() where T : Component { return owner.GetComponentInChildren<T>(); }
        public void SendMessage(string methodName, object value = null) { owner.SendMessage(methodName, value); }
    }

    public class Behaviour : Component
    {
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken;
        internal bool started;

        /// <summary>
        /// Returns nothing here, where Unity returns a Coroutine that can be yielded on or stopped.
        /// </summary>
        public void StartCoroutine(IEnumerator routine) { Host.StartCoroutine(this, routine); }

        public static void print(object message) { Console.WriteLine(message); }
    }

    public class Transform : Component, IEnumerable
    {
        Transform mParent;
        internal List<Transform> children = new List<Transform>();
        Quaternion mLocalRotation = Quaternion.identity;
        public Vector3 localPosition;
        public Vector3 localScale = Vector3.one;

        public Quaternion localRotation { get { return mLocalRotation; } set { mLocalRotation = value.Normalized(); } }

        /// <summary>Keeps the world position and rotation, as the engine does.</summary>
        public Transform parent
        {
            get { return mParent; }
            set
            {
                Vector3 p = position;
                Quaternion r = rotation;
                SetParent(value);
                position = p;
                rotation = r;
            }
        }

        internal void SetParent(Transform value)
        {
            if (mParent != null) mParent.children.Remove(this);
            mParent = value;
            if (value != null) value.children.Add(this);
        }

        public Vector3 position
        {
            get { return mParent != null ? mParent.TransformPoint(localPosition) : localPosition; }
            set { localPosition = mParent != null ? mParent.InverseTransformPoint(value) : value; }
        }

        public Quaternion rotation
        {
            get { return mParent != null ? mParent.rotation * mLocalRotation : mLocalRotation; }
            set { localRotation = mParent != null ? Quaternion.Inverse(mParent.rotation) * value : value; }
        }

        public Vector3 eulerAngles { get { return rotation.eulerAngles; } }
        public Vector3 right { get { return rotation * Vector3.right; } }
        public Vector3 up { get { return rotation * Vector3.up; } }
        public Vector3 forward { get { return rotation * Vector3.forward; } }
        public Transform root { get { return mParent != null ? mParent.root : this; } }

        public Vector3 TransformPoint(Vector3 p)
        {
            Vector3 q = localPosition + mLocalRotation * Vector3.Scale(localScale, p);
            return mParent != null ? mParent.TransformPoint(q) : q;
        }

        public Vector3 InverseTransformPoint(Vector3 p)
        {
            Vector3 q = (mParent != null ? mParent.InverseTransformPoint(p) : p) - localPosition;
            q = Quaternion.Inverse(mLocalRotation) * q;
            return new Vector3(q.x / localScale.x, q.y / localScale.y, q.z / localScale.z);
        }

        public Transform GetChild(int index) { return children[index]; }

        public Transform Find(string name)
        {
            Transform t = this;
            foreach (string part in name.Split('/'))
            {
                t = t.children.FirstOrDefault(c => c.name == part);
                if (t == null) return null;
            }
            return t;
        }

        public Transform FindChild(string name) { return Find(name); }

        public void Translate(Vector3 translation) { position += rotation * translation; }
        public void Rotate(Vector3 eulerAngles) { localRotation = mLocalRotation * Quaternion.Euler(eulerAngles); }

        public void LookAt(Vector3 worldPosition)
        {
            Vector3 d = worldPosition - position;
            if (d != Vector3.zero) rotation = Quaternion.LookRotation(d, Vector3.up);
        }

        public IEnumerator GetEnumerator() { return children.ToList().GetEnumerator(); }
    }
}
