// Stands in for the Unity engine, which is not on these machines: objects, components and the
// hierarchy of the loaded scene, with the lifecycle calls the engine makes.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class SerializeField : Attribute
    {
    }

    public class Object
    {
        public string name;

        // Clones the hierarchy with its components and their fields; references into the original
        // point at the clone's own objects.
        public static Object Instantiate(Object original, Transform parent)
        {
            var map = new Dictionary<object, object>();
            var copy = ((GameObject)original).Clone(parent, map);
            copy.name += "(Clone)";

            // Copies every instance field, private ones without SerializeField included, unlike
            // Unity, which copies only serialized fields.
            foreach (var pair in map.Where(p => p.Key is Component && !(p.Key is Transform)))
            {
                for (var type = pair.Key.GetType(); type != typeof(Component); type = type.BaseType)
                {
                    foreach (var field in type.GetFields(BindingFlags.Instance | BindingFlags.Public |
                        BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        var value = field.GetValue(pair.Key);
                        field.SetValue(pair.Value, value != null && map.TryGetValue(value, out var own) ? own : value);
                    }
                }
            }

            copy.Wake();
            return copy;
        }

        /// <summary>
        /// Takes the object out of the scene at once and ignores anything but a GameObject, unlike
        /// Unity, which destroys at the end of the frame and also destroys a component passed in.
        /// </summary>
        public static void Destroy(Object obj) => (obj as GameObject)?.transform.Detach();

        public static void DontDestroyOnLoad(Object target) => ((GameObject)target).keep = true;
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool keep;

        public GameObject(string name)
        {
            this.name = name;
            transform = Add(new Transform());
            Transform.roots.Add(transform);
        }

        public Transform transform { get; }

        public bool activeSelf { get; private set; } = true;

        public bool activeInHierarchy => activeSelf && (transform.parent != null
            ? transform.parent.gameObject.activeInHierarchy
            : Transform.roots.Contains(transform));

        // Only objects active in the hierarchy of the loaded scene are found.
        public static GameObject Find(string name) => All().FirstOrDefault(g => g.name == name);

        internal static IEnumerable<GameObject> All() =>
            Transform.roots.ToList().SelectMany(t => t.gameObject.Tree()).Where(g => g.activeInHierarchy);

        internal IEnumerable<GameObject> Tree() =>
            transform.children.ToList().SelectMany(c => c.gameObject.Tree()).Prepend(this);

        public T AddComponent<T>() where T : Component, new()
        {
            var component = Add(new T());
            (component as Behaviour)?.Wake();
            return component;
        }

        private T Add<T>(T component) where T : Component
        {
            component.gameObject = this;
            components.Add(component);
            return component;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public void SetActive(bool value)
        {
            if (activeSelf != value)
            {
                activeSelf = value;

                if (value)
                {
                    Wake();
                }
            }
        }

        internal void Wake()
        {
            foreach (var behaviour in Tree().SelectMany(g => g.components.OfType<Behaviour>()).ToList())
            {
                behaviour.Wake();
            }
        }

        internal void Send(string message, object argument)
        {
            foreach (var behaviour in components.OfType<Behaviour>().ToList())
            {
                behaviour.Send(message, argument);
            }
        }

        internal GameObject Clone(Transform parent, Dictionary<object, object> map)
        {
            var copy = new GameObject(name) { activeSelf = activeSelf };
            copy.transform.position = transform.position;
            copy.transform.SetParent(parent);
            map[this] = copy;
            map[transform] = copy.transform;

            foreach (var component in components.Skip(1))
            {
                map[component] = copy.Add((Component)Activator.CreateInstance(component.GetType()));
            }

            foreach (var child in transform.children)
            {
                child.gameObject.Clone(copy.transform, map);
            }

            return copy;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public Transform transform => gameObject.transform;

        public T GetComponent<T>() => gameObject.GetComponent<T>();

        public T[] GetComponents<T>() => gameObject.components.OfType<T>().ToArray();

        public T GetComponentInParent<T>()
        {
            for (var t = transform; t != null; t = t.parent)
            {
                if (t.GetComponent<T>() is T component)
                {
                    return component;
                }
            }

            return default;
        }
    }

    public class Transform : Component
    {
        internal static readonly List<Transform> roots = new List<Transform>();
        internal readonly List<Transform> children = new List<Transform>();

        /// <summary>
        /// A plain world position: children do not move with their parent, unlike Unity.
        /// </summary>
        public Vector3 position;

        public Transform parent { get; private set; }

        public int childCount => children.Count;

        private List<Transform> siblings => parent != null ? parent.children : roots;

        public Transform GetChild(int index) => children[index];

        public void SetParent(Transform newParent)
        {
            Detach();
            parent = newParent;
            siblings.Add(this);
        }

        public void SetAsFirstSibling()
        {
            siblings.Remove(this);
            siblings.Insert(0, this);
        }

        public void SetAsLastSibling()
        {
            siblings.Remove(this);
            siblings.Add(this);
        }

        internal void Detach()
        {
            siblings.Remove(this);
            parent = null;
        }
    }

    public class Behaviour : Component
    {
        private bool on = true;
        internal bool awoken;
        internal bool started;

        public bool enabled
        {
            get => on;
            set
            {
                // Disabling sends no OnDisable, and neither does SetActive(false), unlike Unity.
                bool waking = value && !on;
                on = value;

                if (waking)
                {
                    Wake();
                }
            }
        }

        public bool isActiveAndEnabled => on && gameObject.activeInHierarchy;

        internal void Wake()
        {
            if (gameObject.activeInHierarchy)
            {
                if (!awoken)
                {
                    awoken = true;
                    Send("Awake");
                }

                if (on)
                {
                    Send("OnEnable");
                }
            }
        }

        // Messages are found by name, private methods included, as the engine finds them.
        internal void Send(string message, params object[] arguments) =>
            GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                ?.Invoke(this, BindingFlags.DoNotWrapExceptions, null, arguments, null);
    }

    public class MonoBehaviour : Behaviour
    {
        public Coroutine StartCoroutine(IEnumerator routine) => Engine.Step(new Coroutine { owner = this, routine = routine });
    }

    public class Coroutine
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal float at;
        internal int frame;
    }

    public record WaitForSeconds(float seconds);
}
