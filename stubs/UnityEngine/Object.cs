// Stand-in for the Unity engine, not the engine: Object, GameObject, Component, Transform and
// MonoBehaviour, with only the members that the game, its example and its tests call.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name { get; set; }

        /// <summary>
        /// Copies the whole GameObject hierarchy into the scene. Public and [SerializeField] fields
        /// are copied, and one that points inside the hierarchy points at the copy.
        /// </summary>
        public static T Instantiate<T>(T original) where T : Object
        {
            Dictionary<object, object> copies = new Dictionary<object, object>();
            // Only a GameObject can be passed here: a component argument fails this cast, where
            // Unity would clone the component's whole GameObject and return the matching component
            // of the copy.
            GameObject copy = Copy((GameObject)(Object)original, null, copies);
            copy.name = original.name + "(Clone)";
            foreach (KeyValuePair<object, object> pair in copies.Where(pair => pair.Key is Component))
            {
                for (Type type = pair.Key.GetType(); type != typeof(Component); type = type.BaseType)
                {
                    foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        if (field.IsPublic || field.IsDefined(typeof(SerializeField)))
                        {
                            object value = field.GetValue(pair.Key);
                            // A field holding a list or array gets the original's instance, where
                            // Unity's serialization gives the copy its own list or array.
                            field.SetValue(pair.Value, value != null && copies.TryGetValue(value, out object inside) ? inside : value);
                        }
                    }
                }
            }
            return (T)(Object)copy;
        }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            T copy = Instantiate(original);
            Transform transform = ((GameObject)(Object)copy).transform;
            transform.position = position;
            transform.rotation = rotation;
            return copy;
        }

        static GameObject Copy(GameObject source, Transform parent, Dictionary<object, object> copies)
        {
            GameObject copy = new GameObject(source.name) { tag = source.tag, layer = source.layer };
            copy.SetActive(source.activeSelf);
            copies[source] = copy;
            foreach (Component component in source.components)
            {
                copies[component] = copy.Attach((Component)Activator.CreateInstance(component.GetType()));
            }
            copy.transform.SetParent(parent, false);
            foreach (Transform child in source.transform.children)
            {
                Copy(child.gameObject, copy.transform, copies);
            }
            return copy;
        }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        public string tag = "Untagged";
        public int layer;

        public GameObject(string name)
        {
            this.name = name;
            Attach(new Transform());
            Engine.objects.Add(this);
        }

        public Transform transform { get; private set; }

        public bool activeSelf { get; private set; } = true;

        internal bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        /// <summary>
        /// Deactivating stops the coroutines of this object and of its children.
        /// </summary>
        public void SetActive(bool value)
        {
            activeSelf = value;
            if (!value)
            {
                Engine.StopCoroutines(transform);
            }
        }

        public bool CompareTag(string tag) => this.tag == tag;

        public T AddComponent<T>() where T : Component, new() => (T)Attach(new T());

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        /// <summary>
        /// Components on inactive children are included here, unlike Unity, whose
        /// GetComponentsInChildren&lt;T&gt;() leaves inactive objects out by default.
        /// </summary>
        public T[] GetComponentsInChildren<T>() =>
            components.OfType<T>().Concat(transform.children.SelectMany(child => child.gameObject.GetComponentsInChildren<T>())).ToArray();

        /// <summary>
        /// Calls the named method, private or not, on each component that has it.
        /// </summary>
        public void SendMessage(string methodName, object value)
        {
            foreach (Component component in components.ToArray())
            {
                Engine.Call(component, methodName, value);
            }
        }

        public static GameObject Find(string name) => Engine.objects.FirstOrDefault(item => item.name == name && item.activeInHierarchy);

        public static GameObject[] FindGameObjectsWithTag(string tag) => Engine.objects.Where(item => item.tag == tag && item.activeInHierarchy).ToArray();

        /// <summary>
        /// Adds a component; a Transform takes the place of the one the object had.
        /// </summary>
        internal Component Attach(Component component)
        {
            component.gameObject = this;
            if (component is Transform newTransform)
            {
                components.Remove(transform);
                transform = newTransform;
            }
            components.Add(component);
            return component;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public Transform transform => gameObject.transform;

        public T GetComponent<T>() => gameObject.GetComponent<T>();

        public T GetComponentInParent<T>()
        {
            for (Transform item = transform; item != null; item = item.parent)
            {
                T component = item.gameObject.GetComponent<T>();
                if (component != null)
                {
                    return component;
                }
            }
            return default;
        }
    }

    /// <summary>
    /// Position, rotation and scale; a child's position follows its parent's.
    /// </summary>
    public class Transform : Component
    {
        internal readonly List<Transform> children = new List<Transform>();
        [SerializeField]
        internal Vector3 localPosition;
        public Quaternion rotation = Quaternion.identity;
        public Vector3 localScale = Vector3.one;

        public Transform parent { get; private set; }

        public Vector3 position
        {
            // Only the parent's position is added: the parent's rotation and scale do not move a
            // child here, as they do in Unity.
            get => parent == null ? localPosition : parent.position + localPosition;
            set => localPosition = parent == null ? value : value - parent.position;
        }

        public void SetParent(Transform parent, bool worldPositionStays = true)
        {
            Vector3 world = position;
            this.parent?.children.Remove(this);
            this.parent = parent;
            parent?.children.Add(this);
            if (worldPositionStays)
            {
                position = world;
            }
        }
    }

    public class RectTransform : Transform
    {
    }

    public class MonoBehaviour : Component
    {
        internal bool started;

        public Coroutine StartCoroutine(string methodName) => StartCoroutine((IEnumerator)Engine.Call(this, methodName, null));

        /// <summary>
        /// Runs to the first yield now; a stopped enumerator resumes where it stood.
        /// </summary>
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            Coroutine coroutine = new Coroutine(this, routine);
            Engine.coroutines.Add(coroutine);
            coroutine.Step();
            return coroutine;
        }

        public void StopCoroutine(IEnumerator routine)
        {
            foreach (Coroutine coroutine in Engine.coroutines.Where(item => item.routine == routine))
            {
                coroutine.done = true;
            }
        }

        public void Invoke(string methodName, float time) => Engine.invokes.Add((Time.time + time, this, methodName));

        public static void print(object message) => Console.WriteLine(message);
    }
}
