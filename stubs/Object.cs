// Stands in for the Unity engine (not its code): the scene's objects, components and transforms that
// the scripts in src/ use, written from those scripts' calls.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        /// <summary>Copies the object with its children and components, as the engine copies what a
        /// scene saves: public fields are copied, and those that referred to the original, one of its
        /// children or one of their components point at the copy; private fields start again.</summary>
        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            var copies = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            var copy = Copy(original, null, copies);
            foreach (var (from, to) in copies)
            {
                foreach (var field in from.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
                {
                    var value = field.GetValue(from);
                    field.SetValue(to, value != null && copies.TryGetValue(value, out var mapped) ? mapped : value);
                }
            }
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            return copy;
        }

        static GameObject Copy(GameObject original, Transform parent, Dictionary<object, object> copies)
        {
            var copy = new GameObject(original.name);
            copy.SetActive(original.activeSelf);
            copy.transform.parent = parent;
            copy.transform.localRotation = original.transform.localRotation;
            copies[original] = copy;
            foreach (var component in original.components)
                copies[component] = component is Transform ? copy.transform : copy.AddComponent(component.GetType());
            foreach (var child in original.transform.children.ToList())
                Copy(child.gameObject, copy.transform, copies);
            return copy;
        }

        /// <summary>Takes an object, with its children, out of the scene, or a component off its
        /// object; either gets no more calls.</summary>
        public static void Destroy(Object obj)
        {
            if (obj is GameObject gameObject)
            {
                gameObject.destroyed = true;
                Host.Objects.Remove(gameObject);
                foreach (var child in gameObject.transform.children.ToList())
                    Destroy(child.gameObject);
                gameObject.transform.parent = null;
            }
            else if (obj is Component component)
            {
                component.gameObject.components.Remove(component);
            }
        }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool destroyed;
        public string name;
        public string tag = "Untagged";

        public GameObject(string name)
        {
            this.name = name;
            AddComponent<Transform>();
            Host.Objects.Add(this);
        }

        public Transform transform => (Transform)components[0];
        public bool activeSelf { get; private set; } = true;
        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        /// <summary>An active object of the loaded scene with that name, children included.</summary>
        public static GameObject Find(string name) => Host.Objects.Find(o => o.name == name && o.activeInHierarchy);

        public void SetActive(bool value) => activeSelf = value;
        public T GetComponent<T>() where T : Component => components.OfType<T>().FirstOrDefault();
        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        internal Component AddComponent(Type type)
        {
            var component = (Component)Activator.CreateInstance(type);
            component.gameObject = this;
            components.Add(component);
            return component;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public string tag => gameObject.tag;
        internal bool Gone => gameObject.destroyed || !gameObject.components.Contains(this);

        public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();
        public Component GetComponent(string type) => gameObject.components.Find(c => c.GetType().Name == type);
    }

    public class MonoBehaviour : Component
    {
        internal bool started;

        /// <summary>Calls the method after time seconds, then every repeatRate seconds, in scaled time.</summary>
        public void InvokeRepeating(string methodName, float time, float repeatRate) =>
            Host.invokes.Add((this, methodName, Host.now + time, repeatRate));
    }

    public class Transform : Component
    {
        internal readonly List<Transform> children = new List<Transform>();
        Transform parentTransform;
        Quaternion local = Quaternion.identity;
        public Vector3 localPosition;
        public Vector3 localScale = new Vector3(1, 1, 1);

        /// <summary>The parent; the local position and rotation stay as they are.</summary>
        public Transform parent
        {
            get => parentTransform;
            set
            {
                parentTransform?.children.Remove(this);
                parentTransform = value;
                value?.children.Add(this);
            }
        }

        public Transform root => parent == null ? this : parent.root;

        public Quaternion localRotation
        {
            get => local;
            set => local = value.Normalized();
        }

        public Vector3 position
        {
            get => parent == null ? localPosition : parent.position + parent.rotation * localPosition;
            set => localPosition = parent == null ? value : Quaternion.Inverse(parent.rotation) * (value - parent.position);
        }

        public Quaternion rotation
        {
            get => parent == null ? local : parent.rotation * local;
            set => localRotation = parent == null ? value : Quaternion.Inverse(parent.rotation) * value;
        }

        public Transform Find(string name) => children.Find(c => c.gameObject.name == name);
        public void Rotate(Vector3 eulers) => localRotation = local * Quaternion.Euler(eulers.x, eulers.y, eulers.z);
        public void Translate(Vector3 translation) => position += TransformDirection(translation);
        public Vector3 TransformDirection(Vector3 direction) => rotation * direction;
    }
}
