// Stand-in for the Unity engine: objects, components and the transform hierarchy, without rendering.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        [NonSerialized] internal bool destroyed;

        // As in Unity, a destroyed object compares equal to null.
        public static bool operator ==(Object a, Object b)
        {
            bool aNull = (object)a == null || a.destroyed, bNull = (object)b == null || b.destroyed;
            return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public static implicit operator bool(Object exists) { return exists != null; }
        public override bool Equals(object other) { return ReferenceEquals(this, other); }
        public override int GetHashCode() { return base.GetHashCode(); }

        public static Object Instantiate(Object original) { return Engine.Clone((GameObject)original); }
        public static void Destroy(Object obj) { Engine.doomed.Add((GameObject)obj); }
    }

    public sealed class GameObject : Object
    {
        public string tag = "Untagged";
        public bool activeSelf { get; internal set; } = true;
        public Transform transform { get; }
        public GameObject gameObject { get { return this; } }
        internal readonly List<Component> components = new List<Component>();
        internal bool asset;

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform();
            Attach(transform);
            Engine.objects.Add(this);
        }

        internal Component Attach(Component c)
        {
            c.go = this;
            components.Add(c);
            return c;
        }

        public T AddComponent<T>() where T : Component
        {
            var c = (T)Attach((Component)Activator.CreateInstance(typeof(T), true));
            Engine.Awake(c);
            return c;
        }

        public T GetComponent<T>() { return components.OfType<T>().FirstOrDefault(); }
        public T[] GetComponents<T>() { return components.OfType<T>().ToArray(); }

        public void SetActive(bool value)
        {
            if (activeSelf == value) return;
            activeSelf = value;
            if (!value) Engine.StopCoroutines(this);
            else Engine.AwakeTree(this);
        }

        internal bool activeInHierarchy
        {
            get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        internal GameObject root { get { return transform.parent == null ? this : transform.parent.gameObject.root; } }

        internal IEnumerable<GameObject> Tree()
        {
            return new[] { this }.Concat(transform.children.SelectMany(t => t.gameObject.Tree()));
        }
    }

    public class Component : Object
    {
        [NonSerialized] internal GameObject go;
        [NonSerialized] internal bool awoken, started;

        public GameObject gameObject { get { return go; } }
        public Transform transform { get { return go.transform; } }
        public string tag { get { return go.tag; } }
        public T GetComponent<T>() { return go.GetComponent<T>(); }

        public T GetComponentInChildren<T>(bool includeInactive)
        {
            return go.Tree().Where(g => includeInactive || g.activeInHierarchy)
                .SelectMany(g => g.components.OfType<T>()).FirstOrDefault();
        }

        // Called once when the object is first active; MonoBehaviours get their Awake message.
        internal virtual void OnAwake() { }
    }

    public class Behaviour : Component { }

    public class MonoBehaviour : Behaviour
    {
        public Coroutine StartCoroutine(IEnumerator routine) { return Engine.StartCoroutine(this, routine); }
        internal override void OnAwake() { Engine.Send(this, "Awake"); }
    }

    // Position and scale only: the scripts use no rotation.
    public sealed class Transform : Component
    {
        public Vector3 localPosition;
        public Vector3 localScale = new Vector3(1, 1, 1);
        [NonSerialized] internal Transform parent;
        [NonSerialized] internal readonly List<Transform> children = new List<Transform>();

        internal Vector3 lossyScale
        {
            get { return parent == null ? localScale : Vector3.Mul(parent.lossyScale, localScale); }
        }

        public Vector3 position
        {
            get { return parent == null ? localPosition : Vector3.Add(parent.position, Vector3.Mul(parent.lossyScale, localPosition)); }
            set
            {
                if (parent == null) { localPosition = value; return; }
                Vector3 p = parent.position, s = parent.lossyScale;
                localPosition = new Vector3((value.x - p.x) / s.x, (value.y - p.y) / s.y, (value.z - p.z) / s.z);
            }
        }

        // Keeps the world position, as Unity does.
        public void SetParent(Transform newParent)
        {
            Vector3 world = position;
            if (parent != null) parent.children.Remove(this);
            parent = newParent;
            if (parent != null) parent.children.Add(this);
            position = world;
        }
    }
}
