// Plain stand-in for the game engine: objects, components and transforms. Not the engine; only
// what the game's scripts and the host call.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        static int _lastId;
        readonly int _id = ++_lastId;
        internal bool Destroyed;

        public string name { get; set; }

        public int GetInstanceID() => _id;

        static bool Gone(Object o) => (object)o == null || o.Destroyed || (o is Component c && c.gameObject.Destroyed);

        /// <summary>
        /// A destroyed object, or a component of one, compares equal to null, as in the engine.
        /// </summary>
        public static bool operator ==(Object a, Object b)
        {
            bool aGone = Gone(a), bGone = Gone(b);
            return aGone || bGone ? aGone && bGone : ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object other) => ReferenceEquals(this, other);
        public override int GetHashCode() => _id;

        /// <summary>
        /// Copies a GameObject with its components into play.
        /// </summary>
        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            var copy = new GameObject(original.name + "(Clone)") { tag = original.tag };
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            // Unlike Unity, which clones the whole hierarchy, the stub copies only the original's
            // own components besides its transform; child objects are not copied, and each
            // component is a shallow member-wise copy.
            foreach (var component in original.Components.Where(c => !(c is Transform)))
            {
                copy.Attach(component.Copy());
            }
            return copy;
        }

        public static void Destroy(Object obj)
        {
            // The flag is set at once, so the object compares equal to null straight away; Unity
            // delays destruction until after the current Update loop.
            obj.Destroyed = true;
            if (obj is GameObject go)
            {
                foreach (var child in go.transform.Children)
                {
                    Destroy(child.gameObject);
                }
            }
        }

        /// <summary>
        /// A component passed here throws on the cast, whereas Unity keeps the component's
        /// GameObject.
        /// </summary>
        public static void DontDestroyOnLoad(Object target)
        {
            ((GameObject)target).KeptOnLoad = true;
        }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> Components = new List<Component>();
        internal bool KeptOnLoad;
        internal bool InPlay;

        public string tag = "Untagged";
        public Transform transform { get; }
        bool _active = true;

        public bool activeInHierarchy => _active && !Destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        /// <summary>
        /// A new object joins play, in the scene being built or the one running.
        /// </summary>
        public GameObject(string name) : this(name, true)
        {
        }

        internal GameObject(string name, bool inPlay)
        {
            this.name = name;
            transform = new Transform();
            Attach(transform);
            if (inPlay) Host.Join(this);
        }

        public void SetActive(bool value) => _active = value;

        public T AddComponent<T>() where T : Component, new()
        {
            return (T)Attach(new T());
        }

        internal Component Attach(Component component)
        {
            component.gameObject = this;
            Components.Add(component);
            Host.Added(component);
            return component;
        }

        public T GetComponent<T>() => Components.OfType<T>().FirstOrDefault();

        public T GetComponentInChildren<T>() => GetComponentsInChildren<T>().FirstOrDefault();

        /// <summary>
        /// Own components first, then each child's, recursively.
        /// </summary>
        public T[] GetComponentsInChildren<T>()
        {
            // Inactive children are included, whereas Unity's default call leaves them out.
            return Components.OfType<T>()
                .Concat(transform.Children.SelectMany(c => c.gameObject.GetComponentsInChildren<T>()))
                .ToArray();
        }

        public T GetComponentInParent<T>()
        {
            for (var t = transform; t != null; t = t.parent)
            {
                var found = t.gameObject.GetComponent<T>();
                if (found != null) return found;
            }
            return default;
        }

        public static GameObject FindGameObjectWithTag(string tag) => FindGameObjectsWithTag(tag).FirstOrDefault();

        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            // A tag that is not defined gives an empty array here, unlike Unity, which throws.
            return Host.Live().Where(o => o.tag == tag).ToArray();
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public string tag => gameObject.tag;

        internal Component Copy() => (Component)MemberwiseClone();

        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public T GetComponentInParent<T>() => gameObject.GetComponentInParent<T>();
        public T[] GetComponentsInChildren<T>() => gameObject.GetComponentsInChildren<T>();
    }

    /// <summary>
    /// A child keeps its offset from its parent, so it moves with it. Rotation turns nothing else.
    /// </summary>
    public class Transform : Component
    {
        Vector3 _local;
        Transform _parent;
        internal readonly List<Transform> Children = new List<Transform>();

        public Quaternion rotation;

        public Vector3 position
        {
            get => _parent == null ? _local : _parent.position + _local;
            set => _local = _parent == null ? value : value - _parent.position;
        }

        public Transform parent
        {
            get => _parent;
            set
            {
                var world = position;
                _parent?.Children.Remove(this);
                _parent = value;
                _parent?.Children.Add(this);
                position = world;
            }
        }

        public void Rotate(float x, float y, float z)
        {
            rotation.eulerAngles = rotation.eulerAngles + new Vector3(x, y, z);
        }
    }

    public class MonoBehaviour : Component
    {
        internal bool Awoken;
        internal bool Started;

        public void StartCoroutine(IEnumerator routine) => Host.StartCoroutine(this, routine);

        public static void print(object message) => Debug.Log(message);
    }
}
